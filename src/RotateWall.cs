/*
 * Raises the wall by addY once, when the player enters its trigger during play; a 1.5-second tween
 * moves it up, turns the collider off as it starts and sets the exact end height when done.
 */
using System;
using UnityEngine;
using DG.Tweening;
using SolroTix;

public class RotateWall : StageObject
{
    private bool isAnimated;
    [SerializeField] private BoxCollider box;
    [SerializeField] private float addY;

    private void OnTriggerEnter(Collider col)
    {
        if (!isAnimated && col.tag == DataContainer.Tag_Player && GameManager.Instance.IsPlay)
        {
            // Set before the tween so later entries are ignored; it is never reset.
            isAnimated = true;
            var startY = gameObject.transform.position.y;

            Action<float> update = t =>
            {
                // Squaring eases in: at t = 0.5 the wall has risen a quarter of addY.
                t = t * t;
                transform.position = new Vector3(transform.position.x, Mathf.Lerp(startY, startY + addY, t), transform.position.z);
            };

            Action end = () =>
            {
                transform.position = new Vector3(transform.position.x, startY + addY, transform.position.z);
            };

            DOTween.To(() => 0f, t => update(t), 1f, 1.5f).OnStart(() => box.enabled = false).OnComplete(() => end());
        }
    }
}
