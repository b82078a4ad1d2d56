/*
 * Pulls a rigidbody toward the magnet like a spring. Init starts a loop that runs for the object's
 * whole life and checks IsConnecting every frame. While powered, it casts a ray down from the
 * magnet, takes the nearest rigidbody on it and accelerates that body toward the magnet in
 * proportion to its distance.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SolroTix;
using UnityEngine;

/// <summary>
/// Magnet that, while powered, pulls the nearest rigidbody below it toward itself.
/// </summary>
public class Maget : NoBatteryObject
{
    [SerializeField]
    private ParticleSystem particle;

    private Ray ray;

    /// <summary>
    /// Acceleration per unit of distance: a block 2 units away gets 600 units per second squared.
    /// </summary>
    private float power = 300f;

    public override void Init()
    {
        StartCoroutine(PullBlockLoop());
    }

    public override void OnConnected()
    {
        base.OnConnected();
        var particleShape = particle.shape;
        // Connects and disconnects must pair: the ×8 here is only undone by the ×0.125 in
        // OnDisconnected.
        particleShape.scale = new Vector3(particleShape.scale.x * 8, particleShape.scale.y * 8, particleShape.scale.z * 8);
        particle.Play();
        if (Plug.controller)
        {
            Plug.controller.OnConnected(this);
            Plug.gameObject.SetActive(false);
        }
    }

    public override void OnDisconnected()
    {
        base.OnDisconnected();
        var particleShape = particle.shape;
        particleShape.scale = new Vector3(particleShape.scale.x * 0.125f, particleShape.scale.y * 0.125f, particleShape.scale.z * 0.125f);
        particle.Stop();
        Plug.gameObject.SetActive(true);
        if (Plug.controller) Plug.controller.OnDisconnected(this);
    }

    private IEnumerator PullBlockLoop()
    {
        while (true)
        {
            yield return null;
            if (IsConnecting == false) continue;

            ray = new Ray(transform.position, -transform.up);
            Debug.DrawLine(ray.origin, ray.origin + ray.direction * 100f, Color.red);
            Rigidbody block = GetHitBlockBody();

            if (block == null) continue;
            {
                float distance = (block.transform.position - transform.position).magnitude;

                // Within 0.1 units the block counts as arrived and gets no force.
                if (distance < 0.1) continue;
                else Debug.Log("Distance : " + distance);

                Debug.Assert(distance >= 0f);

                // ForceMode.Acceleration ignores mass, so light and heavy blocks move alike.
                block.AddForce((transform.position - block.transform.position).normalized * distance * power, ForceMode.Acceleration);
            }
        }
    }

    private Rigidbody GetHitBlockBody()
    {
        Rigidbody body = null;
        RaycastHit[] hits = Physics.RaycastAll(ray, 10000f);
        // RaycastAll gives its hits in no set order: nearest first.
        System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
        for (int i = 0; i < hits.Length; i++)
        {
            var hit = hits[i];
            // Hits with no rigidbody are skipped rather than ending the search, so a static wall
            // in between does not block the pull.
            body = hit.collider.gameObject.GetComponentInParent<Rigidbody>();
            if (!body) continue;
            else break;
        }

        return body;
    }
}
