using DG.Tweening;
using SolroTix;
using UnityEngine;


/// <summary>
/// Base for gadgets powered by cable rather than battery. Subclasses call base.OnConnected and
/// base.OnDisconnected so that IsConnecting stays accurate.
/// </summary>
public class NoBatteryObject : MonoBehaviour
{
    //갖고 있는 전선.
    [HideInInspector]
    public Plug Plug;

    [HideInInspector]
    public HookUpObject HookUpObject;

    public bool IsConnecting { get; protected set; }

    /// <summary>
    /// Set by the socket that gives this object power.
    /// </summary>
    public bool IsPowerOn { get; set; }

    public bool IsBattery { get; protected set; }

    /// <summary>
    /// A lamp holder that lights only once the whole network is complete.
    /// </summary>
    public bool IsLampHolderOnlyOn;

    public BetteryObject powerSupplyObj;

    // Id of the connection sound while it plays.
    [System.NonSerialized]
    public int? soundConnectionID;

    [SerializeField]
    private Material[] skinMaterials; // in PhoneColor order

    [SerializeField]
    private Renderer[] skinRenderers;

    [SerializeField]
    public MyRope rope;

    //전선과 연결되었는지.
    //연결중인지 아닌지만 보면 됨.

    public void SetPlug(Plug plug)
    {
        // A null plug is ignored, so any plug already assigned is kept.
        if (plug)
        {
            this.Plug = plug;
            plug.SetObject(this);
        }
    }

    public void SetHookUpObject(HookUpObject hookUpObject)
    {
        if (hookUpObject)
        {
            hookUpObject.SetObject(this);
            // Once the hook-up object is bound to this gadget, it is hidden.
            hookUpObject.gameObject.SetActive(false);
        }
    }

    [HideInInspector]
    public PhoneColor color;

    public virtual void Init()
    {
        InitRope();
    }

    public Material GetMaterial(PhoneColor color)
    {
        return skinMaterials[(int)color];
    }

    public void ChangeSkin(PhoneColor color, Material mat)
    {
        this.color = color;
        foreach (var rend in skinRenderers)
        {
            rend.material = mat;
        }
    }

    public void AllCompletedReaction()
    {
        if (NetworkManager.Instance == null || NetworkManager.Instance.IsCompleted)
        {
            OnConnected();
        }
    }

    /// <summary>
    /// 전기가 공급되어서 내가 활성화 될 때 불리는 함수.
    /// </summary>
    public virtual void OnConnected()
    {
        IsConnecting = true;
    }

    protected void InitRope()
    {
        if (rope != null)
        {
            rope.Init();
        }
    }

    /// <summary>
    /// 전기 공급이 끊겨서 비활성화 될 때 불리는 함수
    /// </summary>
    public virtual void OnDisconnected()
    {
        IsConnecting = false;
    }

    /// <summary>
    /// Power given or taken by what it is joined to (a socket, a hook-up path): it turns on or off.
    /// </summary>
    public void SetPower(bool isOn)
    {
        IsPowerOn = isOn;
        if (isOn)
            OnConnected();
        else
            OnDisconnected();
    }

    /// <summary>
    /// Its plug is in a socket.
    /// </summary>
    public bool IsConnectedPlug()
    {
        return Plug != null && Plug.IsFixed;
    }

    /// <summary>
    /// Nothing happens by default when something enters a gadget's trigger.
    /// </summary>
    protected void OnTriggerEnter(Collider col)
    {
    }
}
