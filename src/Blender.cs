/*
 * Runs a blender while it has power, driving a DOTween tween over currentAnimTime that turns the
 * weight and keeps progress across power cuts. Power loss and tween completion both end in Stop,
 * and Init clears progress so it can blend again.
 */
using DG.Tweening;
using UnityEngine;

public class Blender : NoBatteryObject
{
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private Transform weight;
    [SerializeField]
    private ParticleSystem particle;
    private DG.Tweening.Tweener tweener;
    private const float maxAnimTime = 0.75f;
    private float currentAnimTime;
    private SolroTix.SoundEffect sound;
    private bool isBlended;

    private void OnEnable()
    {
        anim.SetBool("isBlend", false);
    }

    public override void Init()
    {
        base.Init();
        currentAnimTime = 0f;
        isBlended = false;
    }

    /// <summary>
    /// Powered, the blender runs: the weight turns, the particle and sound play, and after
    /// maxAnimTime of running in all the content is blended and the blender stops.
    /// </summary>
    public override void OnConnected()
    {
        base.OnConnected();
        if (isBlended)
            return;
        anim.SetBool("isBlend", true);
        particle.Play();
        sound = new SolroTix.SoundEffect(SE.Blender, true);
        // The tween covers only the time still left, so a cut resumes rather than restarts: cut at
        // 0.3, the next connect runs 0.45 seconds up to 0.75.
        tweener = DOTween.To(() => currentAnimTime, t =>
        {
            currentAnimTime = t;
            // The angle follows progress, so a full blend turns the weight exactly twice, 720
            // degrees at t = 0.75.
            weight.localEulerAngles = new Vector3(0f, 720f * t / maxAnimTime, 0f);
        }, maxAnimTime, maxAnimTime - currentAnimTime);
        tweener.SetEase(Ease.Linear).OnComplete(() =>
        {
            isBlended = true;
            Stop();
        });
    }

    public override void OnDisconnected()
    {
        base.OnDisconnected();
        Stop();
    }

    private void Stop()
    {
        // Killing the tween stops its OnComplete, so an interrupted blend is not marked done.
        tweener?.Kill();
        anim.SetBool("isBlend", false);
        particle.Stop();
        sound?.Stop();
        sound = null;
    }
}
