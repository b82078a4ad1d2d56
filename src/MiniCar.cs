/*
 * Shuttles a car between two points while powered. Init starts a loop that checks IsConnecting
 * only between trips. Each trip tweens carTransform to endPoint, turns this object 180° about y,
 * comes back to startPoint and turns again, so a power cut only stops the car once the round trip
 * ends.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SolroTix;
using UnityEngine;

public class MiniCar : NoBatteryObject
{
    [SerializeField]
    private float moveSpeed;

    [SerializeField]
    private Transform carTransform;

    [SerializeField]
    private Transform startPoint;
    [SerializeField]
    private Transform endPoint;

    private bool isMoveFoward;

    void Start()
    {
    }

    public override void Init()
    {
        StartCoroutine(Move());
    }

    public override void OnConnected()
    {
        base.OnConnected();
        if (Plug.controller)
        {
            Plug.controller.OnConnected(this);
            Plug.gameObject.SetActive(false);
        }
    }

    public override void OnDisconnected()
    {
        base.OnDisconnected();
        Plug.gameObject.SetActive(true);
        if (Plug.controller) Plug.controller.OnDisconnected(this);
    }

    private IEnumerator Move()
    {
        while (true)
        {
            yield return null;
            if (IsConnecting == false) continue;
            {
                yield return StartCoroutine(MoveAtPosition(endPoint.position));
                transform.localRotation *= Quaternion.Euler(0, 180, 0);
                yield return StartCoroutine(MoveAtPosition(startPoint.position));
                transform.localRotation *= Quaternion.Euler(0, 180, 0);
            }
        }
    }

    /// <summary>
    /// Takes distance / moveSpeed seconds: 6 units at speed 2 tween for 3 s and the coroutine waits
    /// as long; moveSpeed must be above zero.
    /// </summary>
    private IEnumerator MoveAtPosition(Vector3 targetPos)
    {
        Vector3 start = carTransform.position;
        Vector3 end = targetPos;
        float distance = (end - start).magnitude;
        Debug.Assert(distance >= 0f);
        
        DOTween.To((t) =>
        {
            carTransform.position = Vector3.Lerp(start, end, t);
        }, 0, 1, distance / moveSpeed);
        
        // The coroutine waits on a timer of the tween's length, not on the tween itself, so the
        // next leg starts when that time is up.
        yield return new WaitForSeconds(distance / moveSpeed);
    }
}
