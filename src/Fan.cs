/*
 * Spins a propeller and plays a looping sound while powered. On each connect it gives every tagged
 * paper a wind impulse. The papers are looked up by tag on the first connect and then kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fan : NoBatteryObject
{
    [SerializeField]
    protected RotateTransform propeller;
    private List<Rigidbody> papers;
    protected SolroTix.SoundEffect sound;

    /// <summary>
    /// Impulse the wind gives each paper when the fan starts.
    /// </summary>
    [SerializeField]
    private float paperPower;

    public override void Init()
    {
        base.Init();
        propeller.enabled = false;
    }

    /// <summary>
    /// Stops the looping sound if the fan is disabled while it runs.
    /// </summary>
    private void OnDisable()
    {
        sound?.Stop();
    }

    public override void OnConnected()
    {
        base.OnConnected();
        propeller.enabled = true;
        sound = new SolroTix.SoundEffect(SE.Fan, true);
        // The stage's papers, once its models stand.
        if (papers == null)
        {
            papers = new List<Rigidbody>();
            foreach (var paper in GameObject.FindGameObjectsWithTag(TagName.Paper))
                papers.Add(paper.GetComponent<Rigidbody>());
        }
        // One impulse per connect, so the wind pushes papers only when power arrives, not while it
        // stays on.
        foreach (var paper in papers)
            paper.AddForce(transform.forward * paperPower, ForceMode.Impulse);
    }

    public override void OnDisconnected()
    {
        base.OnDisconnected();
        propeller.enabled = false;
        sound?.Stop();
        sound = null;
    }
}
