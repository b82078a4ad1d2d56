/*
 * Moves each child that carries a StageObject back and forth along world x by width, but only
 * after the stage starts. Awake gathers the children and disables the component, so Unity holds
 * back Start until OnStageStart enables it. Start then runs one endless Repeat coroutine per
 * child. Each Loop pass tweens the child out and back through Move, three seconds per leg.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ObjectMoveController : StageObject
{
    [SerializeField]
    private float width;
    [SerializeField]
    private float speed;
    private StageObject[] objects;

    private void Awake()
    {
        objects = new StageObject[transform.childCount];
        for (int i = 0; i < objects.Length; ++i)
        {
            // A child without a StageObject leaves a null slot, and Start skips it.
            objects[i] = transform.GetChild(i).GetComponent<StageObject>();
        }

        enabled = false;
    }

    private void Start()
    {
        // Each child object goes back and forth as long as the stage lasts.
        foreach (var obj in objects)
        {
            if (obj != null)
                StartCoroutine(Repeat(obj.transform));
        }
    }

    /// <summary>
    /// The stage's start enables the controller, so its Start begins the moves.
    /// </summary>
    public override void OnStageStart()
    {
        enabled = true;
    }

    private IEnumerator Repeat(Transform trans)
    {
        while (true)
            yield return Loop(trans);
    }

    private IEnumerator Move(Transform trans, Vector3 targetPosition)
    {
        var startPosition = trans.position;

        yield return DOTween.To((t) =>
        {
            trans.position = Vector3.Lerp(startPosition, targetPosition, t);
        }, 0, 1, 3).WaitForCompletion();
    }

    private IEnumerator Loop(Transform trans)
    {
        var startPosition = trans.position;
        // Read again on every pass: with width 2, a child at x 5 goes to x 7 and then back to x 5.
        var targetPosition = startPosition + new Vector3(width, 0, 0);

        yield return Move(trans, targetPosition);
        yield return Move(trans, startPosition);
    }
}
