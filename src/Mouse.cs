/*
 * At stage start the mouse looks for an unfixed plug in view and walks to it along its own row.
 * When the move ends it checks its view again, and if a plug is still seen it bites and the stage
 * fails. MoveAtPosition is the per-frame coroutine behind every move: it drives the animator speed
 * and the run/walk state, then runs a callback. Plug detection combines a 2D box cast with a 33
 * degree cone around the mouse's up. Touching edible meat plays a bite effect and reports to
 * StageManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Mouse : StageObject
{
    [SerializeField]
    protected Animator anim;

    [SerializeField]
    private Animator suprizeAnim;

    [SerializeField]
    private LayerMask foodLayer;

    [SerializeField]
    private float moveSpeed;

    [SerializeField]
    public SpriteRenderer fieldOfViewSprite;

    [SerializeField]
    private ParticleSystem eatEff;

    private bool isDead;

    public PlayerState state { get; protected set; }

    [SerializeField]
    private BaseEffect biteEffect;

    protected virtual Transform mouseTransform { get { return transform; } }

    // The rat model's animator, when the mouse has one.
    private RatAnimator rat => GetComponentInChildren<RatAnimator>();

    /// <summary>
    /// FindPlug calls back at once with the first plug in view, or with the mouse's own position
    /// when none is seen; isFindPlug reads that position as no plug found.
    /// </summary>
    public override void OnStageStart()
    {
        FindPlug
        (
            null,
            pos =>
            {
                bool isFindPlug = pos != transform.position;
                Vector3 start;
                Vector3 end;

                start = transform.position;

                if (isFindPlug)
                {
                    // Only the plug's x is used, so the mouse keeps its own y and z. The food move
                    // and this move both start in the same frame.
                    end = new Vector3(pos.x, transform.position.y, transform.position.z);
                    FindFood
                    (
                        food =>
                        {
                            this.StartCoroutine(MoveAtPosition
                            (
                                food.transform.position,
                                false,
                                moveSpeed,
                                () =>
                                {
                                    isFindPlug = true;
                                    food.GetComponent<Food>().Remove();
                                    anim.SetBool("isEat", false);
                                    var evalution = CheckMouseEvaluation();
                                    StageManager.Current.StageCallType = StageManager.CallType.GetMouse;
                                    OnMouaseGet(evalution,isFindPlug);
                                }
                            ));
                        } 
                    );

                }
                else
                {
                    // With no plug in view the target is the current position, so the loop never
                    // runs and the end-of-move check happens at once.
                    end = start;
                }

                this.StartCoroutine(MoveAtPosition
                (
                    end,
                    false,
                    moveSpeed,
                    () =>
                    {
                        // Channels are divided by 255 because Color takes values from 0 to 1. An
                        // alpha of 80/255 is about 0.31, so the view cone stays translucent.
                        fieldOfViewSprite.color = new Color(85f / 255, 161f / 255, 204f / 255, 80f / 255);
                        var evalution = CheckMouseEvaluation();
                        StageManager.Current.StageCallType = StageManager.CallType.GetMouse;
                        OnMouaseGet(evalution, isFindPlug);
                    }
                ));
            }
        );
    }
    public virtual void OnPlugIn(Plug plug)
    {
        //ロープを咥える演出
        if (plug.OnFixCallback(plug))
        {
            
            StageManager.Current.StageCallType = StageManager.CallType.GetMouse;
            // The mouse runs to the plug at a fixed speed of 30, ignoring moveSpeed.
            StartCoroutine(MoveAtPosition(plug.transform.position, false, 30f));
        }
    }

    /// <summary>
    /// The given plug is tried first, then each plug in PlugManager's list in order. onFound is
    /// called exactly once: with the first plug in view, or with the mouse's own position.
    /// </summary>
    private void FindPlug(Plug plug, System.Action<Vector3> onFound)
    {
        if(plug != null)
        {
            Vector3 pos;

            if(IsViewPlug(plug, out pos))
            {
                onFound(pos);

                return;
            }
        }

        foreach (var candidate in PlugManager.current.PlugCoordinates)
        {
            if (IsViewPlug(candidate, out var targetPos))
            {
                onFound(targetPos);

                return;
            }
        }

        onFound(transform.position);
    }

    private bool IsViewPlug(Plug plug, out Vector3 targetPos)
    {
        // Fixed plugs are never seen. The target keeps the mouse's y and z, so a plug at x 5 and a
        // mouse at (1, 2, 0) give a target of (5, 2, 0).
        if (plug.IsFixed)
        {
            targetPos = Vector3.zero;

            return false;
        }

        targetPos = new Vector3(plug.transform.position.x, transform.position.y, transform.position.z);

        return CanView(targetPos);
    }

    private void FindFood(System.Action<GameObject> onFound)
    {
        // Searches from the mouse along +x, up to 200 units, on foodLayer, and hands the result to
        // onFound as returned.
        onFound(ObjectManager.Current.SearchNearbyFood(transform.position, Vector3.right, 200f, foodLayer));
    }

    private bool CanView(Vector3 targetPos)
    {
        // The range test compares the hit with the distance to the target, so the first thing hit
        // before the target must be the plug.
        var toTarget = targetPos - mouseTransform.position;
        var direction = toTarget.normalized;

        var rayresult = Physics2D.BoxCast
        (
            transform.position,
            new Vector2(1.0f, 1.0f),
            Vector2.Angle(this.transform.up, direction),
            direction,
            float.PositiveInfinity,
            // Without end, on every layer but Default: the mask holds the layer's bit, not its index.
            ~(1 << LayerMask.NameToLayer("Default"))
        );

        // A plug counts as seen only when all of these hold: the cast hits, the hit lies nearer
        // than the target, the hit is tagged Plug, and the direction is within 33 degrees of the
        // mouse's up. A target at the mouse's own spot gives a zero direction and fails.
        return (rayresult
            // 直線距離
                && direction.magnitude > 0
                //範囲
                && (rayresult.point - (Vector2)mouseTransform.position).sqrMagnitude < toTarget.sqrMagnitude
                && rayresult.collider.gameObject.CompareTag("Plug")
                && Vector2.Angle(mouseTransform.up, direction) < 33
            );
    }

    /// <summary>
    /// Moves straight to the target at speed until it is within 0.1. Only x is taken from the
    /// target, and isOffset treats targetPos as relative to the current position.
    /// </summary>
    protected IEnumerator MoveAtPosition(Vector3 targetPos, bool isOffset, float speed, [System.Runtime.InteropServices.Optional]System.Action callback)
    {
        //移動開始
        var pos = new Vector3(targetPos.x, this.transform.position.y, this.transform.position.z);

        if (isOffset)
        {
            pos += this.transform.position;
        }

        // Distance and each step are measured from mouseTransform, which subclasses may replace,
        // while the step is applied to this transform.
        var dist = (pos - mouseTransform.position).magnitude;
        // Faster than its walk is a run; once the move ends the mouse walks again.
        state = speed > moveSpeed ? PlayerState.Run : PlayerState.Walk;
        while (dist > 0.1f)
        {
            // MoveTowards caps each step at speed times the frame time and never overshoots: at
            // speed 30 and 60 frames per second the mouse moves 0.5 units a frame, and the last
            // step lands on the target.
            var step = Vector3.MoveTowards(mouseTransform.position, pos, speed * Time.deltaTime) - mouseTransform.position;

            this.transform.position += step;

            dist = (pos - mouseTransform.position).magnitude;

            if (anim != null)
                anim.SetFloat("Speed", speed);
            rat?.SetMoveSpeed(speed);

            yield return null;
        }

        if (anim != null)
        {
            anim.SetFloat("Speed", 0f);
        }
        rat?.SetMoveSpeed(0f);
        state = PlayerState.Walk;

        callback?.Invoke();
    }

    /// <summary>
    /// Whether a plug is in the mouse's view where it stands now.
    /// </summary>
    private bool CheckMouseEvaluation()
    {
        // Checks every plug again from where the mouse now stands, using the same view test as the
        // search.
        foreach (var plug in PlugManager.current.PlugCoordinates)
        {
            if (IsViewPlug(plug, out var targetPos))
                return true;
        }
        return false;
    }

    /// <summary>
    /// End of the mouse's move: when it went for a plug and has one in view it bites it, and the
    /// stage fails.
    /// </summary>
    private void OnMouaseGet(bool evalution, bool isFindPlug)
    {
        anim.SetBool("isEat", evalution && isFindPlug);
        if (evalution && isFindPlug)
            StageManager.Current.OnFailure();
    }

    private IEnumerator GameOverAnimation(Vector3 ropePos)
    {
        // The bite effect is placed 0.1 units along the mouse's right in the xy plane, turned
        // toward the contact point, and grown to 1.32 times its stored scale over 0.2 seconds. A
        // contact straight above the mouse gives an angle of 90 degrees.
        var scale = biteEffect.transform.localScale;

        biteEffect.transform.position = new Vector3(transform.position.x, this.transform.position.y, this.transform.position.z) + new Vector3(this.transform.right.x, this.transform.right.y, 0f) * 0.1f;

        var dir = (Vector2)(ropePos - transform.position);
        var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

        this.biteEffect.transform.DOScale(1.1f * scale * 1.2f, 0.2f);

        biteEffect.transform.rotation = Quaternion.Euler(0,0,angle);

        biteEffect.Show();

        yield return null;
    }

    private void OnCollisionEnter(Collision col)
    {
        // Only a collider tagged Meat whose Food allows eating starts the bite, and the effect
        // aims at the first contact point.
        if (col.collider.CompareTag("Meat") && col.collider.gameObject.GetComponent<Food>().CanEat())
        {
            //食べる演出
            StartCoroutine(GameOverAnimation(col.contacts[0].point));
            anim.SetBool("isEat", true);
            StageManager.Current.OnEatMeat();
        }
    }
}
