/*
 * Handles a plug entering this socket: the plug is hidden, the mouse object is shown and slid one
 * unit along world Z over one second, then the socket is marked plugged, the animator flag is set
 * and any held rope is handed to the derivative manager and cleared. A separate coroutine waits,
 * plays smoke and swaps in the damage material, then clears the animator flag after four seconds.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;
using SolroTix;

//ソケットの機能
public class SocketByMouse : PlugSocket
{
    //正面から俯瞰したカメラで表示されるオブジェクト
    [SerializeField] private Transform mouseTransform;
    [SerializeField] private Animator anim;
    [SerializeField] private Material damageMat;
    [SerializeField] private ParticleSystem smokeParticle;

    private Vector3 ropePos;
    private MyRope rope;

    public override void PlugIn(Plug plug)
    {
        plug.IsPlugIned = true;
        plug.gameObject.SetActive(false);
        mouseTransform.gameObject.SetActive(true);

        var futurePosition = new Vector3(0f, 0f, 1f);

        //マウスの移動アニメーション
        var start = transform.position - plug.GetOffset();
        var end = start + futurePosition;
        var diff = end - start;

        var defaultMat = mouseTransform.GetComponentInChildren<SkinnedMeshRenderer>().material;

        Action<float> move = (t) => {
            mouseTransform.position = start + diff * t;
        };
        Action complete = () =>
        {
            IsPlugIned = true;
            anim.SetBool("StankerIn", true);

            // The rope's position is kept before the reference is dropped below.
            if (rope != null){ ropePos = rope.transform.position;}
            derivativeManager.Destroy_NoBattery_RopeObject(rope);
            rope = null;
        };

        DOTween.To(() => 0f, t => move(t), 1f, 1).OnComplete(() => complete());
    }

    private IEnumerator GameOverAnimation()
    {
        //爆発エフェクト発生
        DOTween.To(() => 0f, t => { }, 1f, 0.75f).OnComplete(() =>
        {
            smokeParticle.Play();
            
            //オブジェクトのマテリアルを書き換え
            var skinRenderer = mouseTransform.GetComponentInChildren<SkinnedMeshRenderer>();
            skinRenderer.material = damageMat;
        });

        yield return new WaitForSeconds(4f);
        anim.SetBool("StankerIn", false);
    }
}
