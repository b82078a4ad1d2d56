using SolroTix;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Plug : MonoBehaviour
{
    [SerializeField]
    private RendererColorChanger colorChanger;
    public RendererColorChanger ColorChanger => colorChanger;
    public Transform Anchor; //アンカーの座標
    public Direction direction; //方角

    /// <summary>
    /// Every collider here is tested against the socket colliders in IsOverlapPlug.
    /// </summary>
    public Collider[] Colliders; //プラグの当たり判定群
    public Rigidbody Body;
    [HideInInspector]
    public MyRope rope; //ロープ
    public bool CanConnect { get; private set; }

    [HideInInspector]
    public bool CanViewFromMouse = false;

    [HideInInspector]
    public NoBatteryObject NoBatteryObject;

    public bool IsRendererd => isRendererd.IsRenderd;

    public List<PlugSocket> OverlapSocketList = new List<PlugSocket>();
    public PlugSocket ConnectingSocket;

    /// <summary>
    /// Held in a socket.
    /// </summary>
    public bool IsFixed => ConnectingSocket != null;

    /// <summary>
    /// Set on a plug that the stage data puts into its socket when the stage is built.
    /// </summary>
    [HideInInspector]
    public bool IsFirstPlag;

    /// <summary>
    /// Taken into a socket out of sight (by the mouse).
    /// </summary>
    [HideInInspector]
    public bool IsPlugIned;

    /// <summary>
    /// Charge that lights the plug; a charged extension fills it.
    /// </summary>
    [NonSerialized]
    public float canIgnitionCount;

    private bool isIgnition;

    /// <summary>
    /// A lit plug brings power into the socket it goes into: lit itself, or hung on the rope of a
    /// lit plug (an extension's).
    /// </summary>
    public bool IsIgnition => isIgnition || transform.parent != null && transform.parent.GetComponentInParent<Plug>()?.IsIgnition == true;

    /// <summary>
    /// Start pose and rope length from the stage data; setting them applies them.
    /// </summary>
    public Vector3 inPlugPos
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    public Vector3 inPlugRot
    {
        get { return transform.eulerAngles; }
        set { transform.rotation = Quaternion.Euler(value); }
    }

    public float ropeLength
    {
        get { return rope.length; }
        set { rope.length = value; }
    }

    public Action OnConnected;
    public Action OnDisconnected;
    public Func<Plug, bool> OnFixCallback;

    /// <summary>
    /// What the plug is joined to in place of hanging loose, if anything.
    /// </summary>
    public PlugController controller;

    private IsRendered isRendererd;

    private GameObject pinObj;

    void Awake()
    {
        // IsRendererd reads its IsRenderd flag.
        isRendererd = gameObject.AddComponent<IsRendered>();

        gameObject.AddComponent<ObjecComfirmer>();
        NoBatteryObject = GetComponentInParent<NoBatteryObject>();
        rope = GetComponentInChildren<MyRope>();

        // Disabled, so Update's debug ray is not drawn unless something enables the component.
        enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.DrawRay(transform.position, transform.rotation * Vector3.forward * 15 * 10000);
    }

    public void SetObject(NoBatteryObject obj)
    {
        NoBatteryObject = obj;
    }

    /// <summary>
    /// Puts the plug straight into the socket: turned like the socket, its anchor on the socket,
    /// the body held still.
    /// </summary>
    public void PlugIn(PlugSocket socket)
    {
        transform.rotation = socket.transform.rotation;
        transform.position += socket.transform.position - Anchor.position;
        Body.isKinematic = true;
        socket.PlugIn(this);
    }

    public void SetIgnitionState(bool isIgnition)
    {
        this.isIgnition = isIgnition;
    }

    /// <summary>
    /// In its socket without power: held still, its gadget left off.
    /// </summary>
    public void ContactWithoutIgnition()
    {
        Body.isKinematic = true;
        Body.velocity = Vector3.zero;
    }

    /// <summary>
    /// Where the anchor stands from the plug.
    /// </summary>
    public Vector3 GetOffset()
    {
        return Anchor.position - transform.position;
    }

    public void SetPin(GameObject pin)
    {
        pinObj = pin;
        var pinComponent = pin.GetComponent<Pin>();
        pinComponent.OnHitSocket += OnHitSocket;
        pinComponent.OnExitSocket += OnExitSocket;
    }

    public void SetMaterial(Material mat)
    {
        if (rope == null)
            rope = gameObject.GetComponentInChildren<MyRope>();
        if (rope != null)
            rope.SetMaterial(mat);
    }

    private void LateUpdate()
    {
        // Cleared each frame after Update while the component is enabled (Awake disables it);
        // OnTriggerStay sets it again only while touching a Wall, and OnTriggerExit clears it when
        // the contact ends, so it holds true only during wall contact.
        CanConnect = false;
    }

    private void OnCollisionEnter(Collision col)
    {
        // Sockets are collected only while the owning object (if any) is not powered on; a socket
        // that already has a plug is left out.
        if (col.collider.CompareTag("Socket") && (NoBatteryObject == null || !NoBatteryObject.IsPowerOn))
        {
            var socket = col.collider.gameObject.GetComponent<PlugSocket>()
                ?? col.collider.gameObject.GetComponentInParent<PlugSocket>();
            if (!socket.IsConnecting)
                OnHitSocket(col.gameObject);
        }
    }

    private void OnCollisionStay(Collision col)
    {
        if (col.collider.CompareTag("Socket") && (NoBatteryObject == null || !NoBatteryObject.IsPowerOn))
        {
            var socket = col.collider.gameObject.GetComponent<PlugSocket>()
                ?? col.collider.gameObject.GetComponentInParent<PlugSocket>();
            if (!socket.IsConnecting)
                OnHitSocket(col.gameObject);
        }
    }

    private void OnTriggerStay(Collider col)
    {
        if (col.CompareTag("Wall"))
        {
            CanConnect = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("Wall"))
        {
            CanConnect = false;
        }
    }

    /// <summary>
    /// Duplicates are skipped, so the list holds each socket once however many stay callbacks fire.
    /// </summary>
    public void OnHitSocket(GameObject socketObj)
    {
        PlugSocket socket = socketObj.GetComponent<PlugSocket>()
            ?? socketObj.GetComponentInParent<PlugSocket>();

        if (socket != null && !OverlapSocketList.Contains(socket))
        {
            OverlapSocketList.Add(socket);
        }
    }

    public void OnExitSocket(GameObject socketObj)
    {
        PlugSocket socket = socketObj.GetComponent<PlugSocket>()
            ?? socketObj.GetComponentInParent<PlugSocket>();

        if (socket != null)
        {
            OverlapSocketList.Remove(socket);
        }
        else
        {
            OverlapSocketList.Remove(socketObj.GetComponent<PlugSocket>());
        }
    }


    /// <summary>
    /// 近くのソケットを返す
    /// </summary>
    public PlugSocket GetNearSocket()
    {
        PlugSocket answer = null;

        // Any socket nearer than 100000 units wins; farther ones are never chosen.
        float minDis = 100000;
        for (int i = 0; i < OverlapSocketList.Count; i++)
        {
            if (OverlapSocketList[i].IsConnecting)
                continue;
            if (Vector3.Distance(transform.position, OverlapSocketList[i].transform.position) < minDis)
            {
                answer = OverlapSocketList[i];
                minDis = Vector3.Distance(transform.position, OverlapSocketList[i].transform.position);
            }
        }

        //速度が速かったら接続しない（デフォルトならOK!!）
        if (answer != null && Body.velocity.sqrMagnitude < 0.2f)
        {
            return answer;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// プラグとソケットの位置が重なっているかどうかを判定する
    /// </summary>
    public bool IsOverlapPlug(PlugSocket socket)
    {
        // A null socket counts as not overlapping.
        if (socket == null)
            return false;

        foreach (var col in Colliders)
        {
            var plugPos = col.transform.position;
            var plugRot = col.transform.rotation;

            foreach (var socketCol in socket.GetComponentsInChildren<Collider>())
            {
                var socketPos = socketCol.transform.position;
                var socketRot = socketCol.transform.rotation;

                // True as soon as any plug collider and any socket child collider overlap at their
                // current poses.
                if (Physics.ComputePenetration(col, plugPos, plugRot, socketCol, socketPos, socketRot,
                    out var direction, out var distance))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// CubeをDrawする。
    /// </summary>
    public static void DrawCube(Vector3 position, Quaternion rotation, Vector3 scale)
    {
        var matrix = Matrix4x4.TRS(position, rotation, scale);
        (Vector3 pos, Quaternion q, Vector3 size) = (Vector3.zero, Quaternion.identity, new Vector3(0.2f, 0.2f, 0.2f));
        var cubeMatrix = Matrix4x4.TRS(pos, q, size);
        var worldCube = matrix * cubeMatrix;
    }
}
