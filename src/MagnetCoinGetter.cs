/*
 * Sends rigidbodies above the magnet flying into it and holds them. Init starts a loop that polls
 * IsConnecting each frame. While powered, it casts a ray up, gives every rigidbody along the ray a
 * fixed velocity toward the magnet and then rests 1 s. A body that enters the trigger is made
 * kinematic, freezing it where it is.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SolroTix;
using UnityEngine;

/// <summary>
/// Coin magnet: while powered, it sets the velocity of the rigidbodies its ray hits toward itself,
/// then pauses 1 s between pulls.
/// </summary>
public class MagnetCoinGetter : NoBatteryObject
{
    [SerializeField]
    private ParticleSystem particle;
    private Ray ray;

    public override void Init()
    {
        StartCoroutine(PullBlockLoop());
    }

    public override void OnConnected()
    {
        base.OnConnected();
        var particleShape = particle.shape;
        particleShape.scale = new Vector3(particleShape.scale.x * 8, particleShape.scale.y * 8, particleShape.scale.z * 8);
        particle.Play();
    }

    public override void OnDisconnected()
    {
        base.OnDisconnected();
        var particleShape = particle.shape;
        particleShape.scale = new Vector3(particleShape.scale.x * 0.125f, particleShape.scale.y * 0.125f, particleShape.scale.z * 0.125f);
        particle.Stop();
        Plug.gameObject.SetActive(true);
    }

    private IEnumerator PullBlockLoop()
    {
        while (true)
        {
            yield return null;
            if (IsConnecting == false) continue;

            ray = new Ray(transform.position, transform.up);
            Debug.DrawLine(ray.origin, ray.origin + ray.direction * 10000f, Color.red);
            Rigidbody[] blocks = GetHitBlockBody();
            if (blocks == null) continue;
            {
                // blocks[0] is whichever hit RaycastAll listed first, and the hits are not sorted
                // here, so that body alone decides the 0.1 skip.
                float distance = (blocks[0].transform.position - transform.position).magnitude;

                if (distance < 0.1) continue;
                else Debug.Log("Distance : " + distance);

                foreach (var rigidbody in blocks)
                {
                    // The speed is fixed whatever the distance: a body 10 units off needs about
                    // 0.52 s if nothing slows it. Because the velocity is set once per second,
                    // gravity and collisions act between pulls.
                    rigidbody.linearVelocity = (transform.position - rigidbody.transform.position).normalized * 19.2800004f;
                }
                yield return new WaitForSeconds(1);
            }
        }
    }

    /// <summary>
    /// The rigidbodies the ray hits (on a hit collider or its parent), or null when it hits none.
    /// </summary>
    private Rigidbody[] GetHitBlockBody()
    {
        var bodies = new List<Rigidbody>();
        RaycastHit[] hits = Physics.RaycastAll(ray, 1000000f);
        for (int i = 0; i < hits.Length; i++)
        {
            var hit = hits[i];
            // A body with several hit colliders is listed once for each of them.
            var hitBody = hit.collider.gameObject.GetComponentInParent<Rigidbody>();
            if (!hitBody) continue;
            else bodies.Add(hitBody);
        }

        // Null rather than empty, which is what the loop tests for.
        return bodies.Count > 0 ? bodies.ToArray() : null;
    }

    private void OnTriggerEnter(Collider col)
    {
        // A player on its last life is not frozen.
        if (col.GetComponentInParent<PlayerController>() && col.GetComponentInParent<PlayerController>().Life.currentLife <= 1) return;
        if (col.GetComponentInParent<Rigidbody>())
        {
            col.GetComponentInParent<Rigidbody>().isKinematic = true;
        }
    }
}
