/*
 * Holds one plug in a socket and ties that connection to the gadgets and the network. While a pin
 * touches the socket, OnCollisionStay hands a suitable plug to PlugIn and tweens it into place.
 * PlugIn links plug and socket both ways, powers the plug's object according to its kind and has
 * NetworkManager check completion. UnPlug undoes the links and cuts power. Pins report their
 * contacts through OnHitPlug and OnExitPlug, which fill OverlapPlugList for CanPlugIn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class PlugSocket : MonoBehaviour
{
    public bool IsConnecting { get; protected set; }
    public Plug ConnectingPlug { get; protected set; }

    /// <summary>
    /// Set once a plug has gone all the way in (the mouse's socket).
    /// </summary>
    public bool IsPlugIned { get; protected set; }

    protected DerivativeManager derivativeManager => DerivativeManager.Instance;

    [HideInInspector]
    public Plug DefaultConnectPlug;

    public Action<Plug> OnPlugIn;

    /// <summary>
    /// The light a lamp on this socket shines from.
    /// </summary>
    public GameObject socketLight;

    public List<Plug> OverlapPlugList = new List<Plug>();

    [SerializeField]
    private bool useGravity;

    /// <summary>
    /// Hole marker made by ShowHole; the first contact of a visible pin hides it.
    /// </summary>
    private GameObject holeObj;
    public void Init()
    {

    }

    /// <summary>
    /// Whichever branch runs, the closing lines set ConnectingPlug and IsConnecting again and raise
    /// the plug's OnConnected, so every path ends connected.
    /// </summary>
    public virtual void PlugIn(Plug plug)
    {
        //Idポートのプラグは初期接続
        if (NetworkManager.Instance.Nodes[0].Idle == this)
        {
            // The Idle socket of the first network node takes the plug with no power, no OnPlugIn
            // and no completion check; each node then sets its default plug.
            ConnectingPlug = plug;
            IsConnecting = true;
            plug.ConnectingSocket = this;


            //接続時にプラグを一番右に配置する
            foreach(var n in NetworkManager.Instance.Nodes)
            {
                n.SetDefaultPlug();
            }
        }
        else
        {
            // A battery plug first stops its whole chain: the walk goes back through
            // prevBatteryObj to the first battery, then forward through nextBatteryObj, clearing
            // IsPowering on each battery it reaches.
            if(plug != null && plug.NoBatteryObject!=null && plug.NoBatteryObject.IsBattery)
            {
                var battery = plug.NoBatteryObject as BetteryObject;

                while (battery != null && battery.prevBatteryObj != null)
                {
                    battery = battery.prevBatteryObj as BetteryObject;
                }

                if(battery!=null)
                {
                    battery.IsPowering = false;
                    Debug.Log("電池停止時に、ループ");

                    while(battery.nextBatteryObj != null)
                    {
                        battery = battery.nextBatteryObj as BetteryObject;

                        if(battery!=null)
                        {
                            battery.IsPowering = false;

                            Debug.Log("電池の【次】を停止した");
                        }
                        else
                        {
                            Debug.Log("テストしろ");
                        }
                    }
                }
            }

            plug.ConnectingSocket = this;
            ConnectingPlug = plug;

            // The branches are checked in order and only the first match runs. Each turns the
            // plug's object on but the alarm's two; the lamp holder's does once the network is
            // complete.
            if (plug.NoBatteryObject != null && plug.NoBatteryObject.IsBattery)
            {
                plug.NoBatteryObject.IsPowerOn = true;
                plug.NoBatteryObject.OnConnected();
                OnPlugIn?.Invoke(plug);
                IsConnecting = true;
                NetworkManager.Instance?.CheckCompletion();
            }

            else if (transform.parent?.parent?.GetComponent<AlarmBlock>() is AlarmBlock && plug is Plug)
            {
                IsConnecting = true;
                NetworkManager.Instance?.CheckCompletion();
                Debug.Log("The Sleep.");
            }
            else if (plug.NoBatteryObject is AlarmBlock)
            {
                OnPlugIn?.Invoke(plug);

                IsConnecting = true;
                NetworkManager.Instance?.CheckCompletion();

                Debug.Log("The Bed's Ring!");

            }
            else if (plug.NoBatteryObject != null && plug.NoBatteryObject.IsLampHolderOnlyOn)
            {
                plug.NoBatteryObject.IsPowerOn = true;
                OnPlugIn?.Invoke(plug);

                IsConnecting = true;
                NetworkManager.Instance?.CheckCompletion();

                // Counts a lamp bulb turned on; AllCompletedReaction runs after CheckCompletion,
                // with this socket already counted as connected.
                CountUpUtility.AddOnOrOffCount(CountUpUtility.OnOrOffType.LampBulb);
                plug.NoBatteryObject.AllCompletedReaction();
            }
            else if (plug.NoBatteryObject is VentilationFan)
            {
                plug.NoBatteryObject.SetPower(true);
                OnPlugIn?.Invoke(plug);

                IsConnecting = true;
                NetworkManager.Instance?.CheckCompletion();

                Debug.Log("回しています!");

            }
            else
            {
                // A plug without a gadget only connects the socket.
                plug.NoBatteryObject?.SetPower(true);
                OnPlugIn?.Invoke(plug);

                IsConnecting = true;
                NetworkManager.Instance?.CheckCompletion();
            }
        }
        ConnectingPlug = plug;
        IsConnecting = true;
        plug.OnConnected?.Invoke();
    }



    /// <summary>
    /// A plug is in without power: the socket counts as connected for the network.
    /// </summary>
    protected void AfterPlug()
    {
        IsConnecting = true;
        NetworkManager.Instance?.CheckCompletion();
    }

    /// <summary>
    /// Clears both links first, then cuts the gadget's power, raises OnDisconnected and stops any
    /// connection sound; a battery plug also disconnects its power supply object.
    /// </summary>
    public virtual void UnPlug()
    {
        if (ConnectingPlug != null)
        {
            var plug = ConnectingPlug;
            IsConnecting = false;
            ConnectingPlug = null;
            plug.ConnectingSocket = null;

            if (plug.NoBatteryObject != null && plug.NoBatteryObject.IsBattery)
            {
                plug.NoBatteryObject.powerSupplyObj?.DisConnect();
            }

            ConnectingPlug = null;

            // The gadget on the plug's rope is off again.
            if (plug.NoBatteryObject != null)
                plug.NoBatteryObject.SetPower(false);

            plug.OnDisconnected?.Invoke();

            // The id is cleared after stopping, so a later unplug does not stop the same sound
            // again.
            var sounConectionId = plug.NoBatteryObject?.soundConnectionID;
            if (sounConectionId != null)
            {
                SoundManager.Instance.StopSe((int)sounConectionId);
                plug.NoBatteryObject.soundConnectionID = null;
            }
        }
        else
        {
            Debug.LogWarning("実装を見直してください");
        }


    }

    /// <summary>
    /// Reached through SendMessage from a Pin. Each hit adds an entry even if the plug is already
    /// listed, and each exit removes one, so CanPlugIn stays true until every hit has had its exit.
    /// </summary>
    public void OnHitPlug(Plug plug)
    {
        OverlapPlugList.Add(plug);
    }

    public void OnExitPlug(Plug plug)
    {
        OverlapPlugList.Remove(plug);
    }

    public bool CanPlugIn(Plug plug)
    {
        if (OverlapPlugList.Contains(plug))
        {
            return true;
        }
        return false;
    }

    private void LateUpdate()
    {
        // Resets a connected plug's highlight once, after its color has changed.
        if (IsConnecting && ConnectingPlug.ColorChanger.IsColorChanged)
        {
            ConnectingPlug.ColorChanger.IsColorChanged = false;
            ConnectingPlug.ColorChanger.SetDefaultColor();
        }
    }

    /// <summary>
    /// Runs while a Pin collider touches the socket; only pins whose plug has CanViewFromMouse set
    /// take part, and the plug must also list this socket among its own overlaps.
    /// </summary>
    private void OnCollisionStay(Collision col)
    {
        if (col.collider.CompareTag("Pin"))
        {
            if (col.collider.GetComponentInParent<Plug>().CanViewFromMouse == false)
                return;

            holeObj?.SetActive(false);

            var plug = col.gameObject.GetComponent<StableColorChanger>().plug;
            if (!IsConnecting && plug.OverlapSocketList.Contains(this))
            {
                //プラグの片方が電池金具の場合は強制接続する
                if (plug.NoBatteryObject is BetteryObject)
                {
                    // A battery plug goes in at once, nearest or not and at any speed, as long as
                    // it is not already in a socket.
                    if (plug.ConnectingSocket == null)
                    {
                        PlugIn(plug);
                    }
                }
                else
                {
                    var nouBattery = GetComponentInParent<NoBatteryObject>();
                    // A socket on a battery that is not powering refuses other plugs.
                    if (nouBattery is BetteryObject && !(nouBattery as BetteryObject).IsPowering)
                        return;

                    // GetNearSocket returns null if the plug moves too fast: at speed 0.5 the
                    // squared speed is 0.25, which is not below 0.2, so nothing connects.
                    var nextSocket = plug.GetNearSocket();
                    if (nextSocket == this)
                    {
                        PlugIn(plug);
                        var body = plug.GetComponent<Rigidbody>();
                        // During the 0.5-second tween the body is physics-driven only if
                        // useGravity is set; OnComplete makes it kinematic either way.
                        body.isKinematic = !useGravity;
                        // Moves the pin's parent by the gap from anchor to socket: with the socket
                        // at x 3 and the anchor at x 2.5, the parent shifts 0.5 along x.
                        var offsetPos = transform.position - plug.Anchor.position;
                        col.transform.parent.DOMove(col.transform.parent.position + offsetPos, 0.5f);
                        col.transform.parent.DORotateQuaternion(transform.rotation, 0.5f)
                        .OnComplete(() => body.isKinematic = true);
                    }
                }
            }
        }
    }

    public void ShowHole(GameObject holePrefab)
    {
        // Only sockets without a default plug get a marker, placed 1 unit toward negative x and
        // facing away from the socket's forward.
        if (DefaultConnectPlug == null)
        {
            var pos = transform.position;
            pos.x -= 1.0f;
            holeObj = Instantiate(holePrefab, pos, Quaternion.LookRotation(-transform.forward));
        }
    }
}
