using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SolroTix;

/// <summary>
/// Powered emitter that casts a beam from the nozzle, bounces it off reflective surfaces, and
/// damages the player or destroys a Destroyer where it lands.
/// </summary>
public class Laser : NoBatteryObject
{
    [SerializeField]
    private CustomLine line;

    [SerializeField]
    private Transform nozzle;

    [SerializeField]
    private LayerMask mask;

    [SerializeField]
    private bool isFirstAnimation;

    [SerializeField]
    private BaseEffect glowEffect;

    public override void Init()
    {
        Material material = new Material(Shader.Find("Mobile/Particles/Additive"));
        material.color = new Color(1f, 0.5f, 0.5f, 1f);
        line.SetMaterial(material);
        line.gameObject.SetActive(false);
        // A laser that already has a plug controller starts out connected, and its loose plug is
        // hidden.
        if (Plug.controller)
        {
            Plug.controller.OnConnected(this);
            Plug.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Re-enabling a laser that is on switches its beam on again.
    /// </summary>
    private void OnEnable()
    {
        if (IsConnecting) OnConnected();
    }

    public override void OnConnected()
    {
        // The animation starts before the state is set, so it sees whether the laser was on already.
        StartCoroutine(LightAnimation());
        base.OnConnected();
    }

    public override void OnDisconnected()
    {
        base.OnDisconnected();
        line.gameObject.SetActive(false);
        if (Plug.controller) Plug.controller.OnDisconnected(this);
        Plug.gameObject.SetActive(true);
        AudioManager.Instance.StopSE(SE.LaserSlideloop);
        AudioManager.Instance.PlaySE(SE.LaserSlide);
    }

    private IEnumerator LightAnimation()
    {
        Material material = new Material(Shader.Find("Mobile/Particles/Additive"));
        material.color = new Color(1f, 0.5f, 0.5f, 1f);
        line.SetMaterial(material);

        line.gameObject.SetActive(true);
        AudioManager.Instance.PlaySE(SE.LaserSlideloop, true);

        // When it was off, the beam grows over 1.5 s: every tween update starts a new trace over
        // that share of the beam. When it was on, it is drawn in one pass.
        if(IsConnecting == false)
        {
            DOTween.To((t) =>
            {
                // Unplugged while it grows, the beam is traced no further.
                if (IsConnecting) StartCoroutine(DrawLight(t, false));
            }, 0, 1, 1.5f).SetLink(gameObject);
        }
        else
        {
            // isFirstAnimation is only true for the first pass, so only that pass draws in one
            // frame; later passes wait a frame between bounces.
            yield return StartCoroutine(DrawLight(1, !isFirstAnimation));
        }

        isFirstAnimation = false;

        if (line != null)
        {
            Rigidbody lineRigidbody = line.GetComponent<Rigidbody>();
            lineRigidbody.useGravity = true;
            // Gravity is on only while waiting for the grounded check, which gives up after 2 s.
            yield return StartCoroutine(EntityUtilities.WhileIsNotOnGround(gameObject, 2f));
            lineRigidbody.useGravity = false;
        }
    }

    /// <summary>
    /// Vertex 0 is the nozzle and each hit adds one vertex. A miss adds a final vertex 100 units
    /// along the last direction. Distance is the share of the beam drawn: ranges and that last
    /// vertex are scaled by it.
    /// </summary>
    private IEnumerator DrawLight(float distance, bool isWaitFrame)
    {
        Vector3 direction = nozzle.forward;
        Debug.DrawRay(nozzle.position, direction, Color.red);
        int count = 0;

        line.SetPosition(count, nozzle.position);
        count++;
        RaycastHit hit;
        // Beam range is 200 units per segment, and only layers in mask can stop or reflect it.
        if (Physics.Raycast(nozzle.position, direction, out hit, 200 * distance, mask))
        {
            Vector3 startPosition = nozzle.position;
            Vector3 endPosition = hit.point;

            Debug.DrawLine(startPosition, endPosition, Color.red);

            //라인 그리기
            line.SetPosition(count, endPosition);
            count++;

            // A player hit ends the trace; the beam does not pass through or reflect off the
            // player. Only the full beam hurts, so a growing beam costs one life, not one a frame.
            PlayerController player = hit.transform.GetComponent<PlayerController>();
            if (player)
            {
                if (distance >= 1f) player.Life.Damage();
                yield break;
            }

            Destroyer destroyer = hit.transform.GetComponent<Destroyer>();
            if (destroyer != null)
            {
                destroyer.Destroy(hit, UseEffect.GetUseEffect());
                glowEffect.transform.position = hit.transform.position;
                glowEffect.gameObject.SetActive(true);
                glowEffect.OnSetUp();
                yield break;
            }
            
            
            //Direction of reflection
            Vector3 nextDirection = GetNextDirection(hit, direction);
            // Cleared before the bounces so Destroyer.objects starts empty for each trace.
            Destroyer.objects.Clear();
            //repeat - collider hit point -> direction; a beam caught between facing mirrors ends
            // at its 100th vertex
            while (count < 100)
            {
                // With isWaitFrame a frame passes before each bounce, so a chain of n reflections
                // takes n frames to draw.
                if (isWaitFrame) yield return null;

                direction = nextDirection;

                if(Physics.Raycast(endPosition, direction, out hit, 200 * distance, mask))
                {
                    Debug.DrawRay(endPosition, direction, Color.red);
                    endPosition = hit.point;
                    //라인 그리기
                    line.SetPosition(count, endPosition);
                    count++;
                    
                    player = hit.transform.GetComponent<PlayerController>();
                    if (player)
                    {
                        if (distance >= 1f) player.Life.Damage();
                        yield break;
                    }

                    destroyer = hit.transform.GetComponent<Destroyer>();
                    if (destroyer != null)
                    {
                        destroyer.Destroy(hit, UseEffect.GetUseEffect());
                        glowEffect.transform.position = hit.transform.position;
                        glowEffect.gameObject.SetActive(true);
                        glowEffect.OnSetUp();
                        yield break;
                    }

                    nextDirection = GetNextDirection(hit, direction);
                }
                else
                {
                    endPosition = endPosition + direction * 100f * distance;
                    line.SetPosition(count, endPosition);
                    break;
                }
            }
        }
        else
        {
            line.SetPosition(count, nozzle.position + direction * 100f * distance);
        }
    }

    /// <summary>
    /// Mirror reflection r = d − 2(d·n)n. For d = (1,−1,0) on a floor with n = (0,1,0), the dot is
    /// 1, the offset is (0,2,0), and r = (1,1,0).
    /// </summary>
    private Vector3 GetNextDirection(RaycastHit hit,Vector3 direction)
    {
        Vector3 normal = hit.normal;
        // Positive when the ray hits the front face of the surface.
        float dot = Vector3.Dot(normal, -direction);

        Vector3 offset = dot * 2f * normal;

        return direction + offset;
    }

    
}
