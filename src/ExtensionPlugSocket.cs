/*
 * A socket at the rope's end. Plugging in reparents the plug onto the rope's anchor and connects
 * the rope's path. One frame later, an unlit plug only makes contact, while a lit one goes through
 * the base socket's PlugIn. Unplugging does the reverse: it returns the plug beside the socket and
 * pulls the rope back in.
 */
using UnityEngine;
using System.Collections;

public class ExtensionPlugSocket : PlugSocket
{
    [SerializeField]
    private Plug plug;

    [SerializeField]
    private MyRope rope;

    [System.NonSerialized]
    public bool isCharged;

    private void Start()
    {
        // A charged socket lights its plug at the start, with an ignition count of 100.
        if (isCharged)
        {
            plug.canIgnitionCount = 100f;
            plug.SetIgnitionState(true);
        }
    }

    public override void PlugIn(Plug plug)
    {
        //プラグに接続点を渡す
        plug.transform.SetParent(rope.GetAnchor(this.gameObject));

        plug.transform.localEulerAngles = new Vector3(0, 0, 0);

        rope.ConnectPath(this.gameObject);

        this.StartCoroutine(Propagation());

        IEnumerator Propagation()
        {
            yield return null;

            if (!plug.IsIgnition)
            {
                base.AfterPlug();

                plug.ContactWithoutIgnition();
            }
            else
            {
                base.PlugIn(plug);
            }
        }
    }

    public override void UnPlug()
    {
        
        // The plug comes off the rope's end and goes back beside the socket, so it is free again.
        ConnectingPlug?.transform.SetParent(transform.parent);
        base.UnPlug();

        rope.PullInRope(this.gameObject);
    }
}
