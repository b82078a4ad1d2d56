/*
 * A pull-to-charge generator that powers whatever gadget is plugged into it. While the mouse
 * button is held after a press on the handle, Update raises the handle and spins the charge
 * particles; once the handle passes 0.2 local units, OnCharged marks the generator charged. PlugIn
 * parents the plug and starts the EnergyAnimation coroutine. That coroutine waits for the charge,
 * sends pooled sparks along the plug and rope, switches on any Laser, LightBulb or MiniCar on the
 * plug's NoBatteryObject and then sets its IsPowerOn. Because of that wait, the charge may come
 * before or after the plug-in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SolroTix;

public class HandGenerator : PlugSocket
{
    [SerializeField]
    private Transform handle;

    [SerializeField]
    private ParticleSystem chargeParticle;

    [SerializeField]
    private GameObject sparkParticle;

    [SerializeField]
    private MyRope rope;

    /// <summary>
    /// Rise of the handle in local units per second; with 0.5, the handle passes 0.2 after about
    /// 0.4 s of holding.
    /// </summary>
    [SerializeField]
    private float speed;

    [SerializeField]
    private ObjectPool pool;

    private float chargePower;

    /// <summary>
    /// This class only ever sets it to true, so once charged the generator stays charged across
    /// unplugs.
    /// </summary>
    [NonSerialized]
    public bool isCharged;

    private bool isClick;

    private Camera mainCamera;

    /// <summary>
    /// Kept so UnPlug can stop the run that PlugIn started.
    /// </summary>
    private Coroutine energyAnimation;

    void Start()
    {
        mainCamera = Camera.main;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Only a press that starts on the handle counts; moving onto it with the button
            // already held does nothing.
            isClick = IsTouchingGenerator();
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Letting go always drops the handle back, also after a charge; isCharged is kept.
            handle.localPosition  = Vector3.zero;
            isClick = false;
        }

        if (isClick)
        {
            handle.localPosition += new Vector3(0, speed * Time.deltaTime, 0);
            chargePower += speed * Time.deltaTime;
            var chargeShape = chargeParticle.shape;
            // Spins the particle shape 500 degrees for each unit the handle rises.
            chargeShape.rotation += new Vector3(0, 0, speed * Time.deltaTime * 500);

            // OnCharged clears isClick, so the handle stops at 0.2; a new press lifts it again
            // without calling OnCharged a second time.
            if (handle.localPosition.y > 0.2f)
            {
                if (isCharged == false)
                {
                    OnCharged();
                }
                        
            }
        }
    }

    private bool IsTouchingGenerator()
    {
        bool result = false;
        Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out RaycastHit hit))
        {
            // Physics.Raycast gives the nearest hit, so anything in front of the handle blocks the
            // press, and a collider on a child of the handle does not count.
            if (handle.gameObject == hit.collider.gameObject)
            {
                result = true;
            }
        }

        return result;
    }

    private void OnCharged()
    {
        isCharged = true;
        // Clamps the last frame's overshoot to exactly 0.2.
        handle.localPosition = new Vector3(0, 0.2f, 0);
        chargeParticle.Play();
        isClick = false;
        AudioManager.Instance.PlaySE(SE.ConnectDevice);
    }

    public override void PlugIn(Plug plug)
    {
        // Parenting makes the plug follow the generator, and EnergyAnimation finds it as a child;
        // UnPlug parents it back to the generator's parent.
        plug.transform.SetParent(transform);
        plug.transform.localPosition = new Vector3(0, 0.1f, 0);
        plug.transform.localRotation = Quaternion.Euler(0, 0, 0);
        plug.ConnectingSocket = this;
        ConnectingPlug = plug;
        IsConnecting = true;
        // Plays the tweens whose target is the plug's transform.
        DOTween.Play(plug.transform);
        AudioManager.Instance.PlaySE(SE.ThunderDischargeGenerator);
        energyAnimation = StartCoroutine(EnergyAnimation());
    }

    /// <summary>
    /// The plug goes back beside the generator, so it is no longer one of its parts, and the energy
    /// its plug-in set off goes no further.
    /// </summary>
    public override void UnPlug()
    {
        // Tweens the coroutine has already started keep running; only its later stages are
        // skipped.
        StopCoroutine(energyAnimation);
        ConnectingPlug?.transform.SetParent(transform.parent);
        base.UnPlug();
    }

    /// <summary>
    /// The energy sets off once the generator is charged. Each stage waits 0.3 s, so the next particle
    /// sets off before the previous one-second tween ends and the flow looks continuous. The gadget is
    /// only switched on at the end of its own stage.
    /// </summary>
    private IEnumerator EnergyAnimation()
    { 
        // A plug-in before the charge parks the run here until Update charges the generator.
        yield return new WaitUntil(() => isCharged);
        PoolMonoBehaviour plugSpark = pool.GetObject();
        plugSpark.transform.position = transform.position;
        // Found among the children because PlugIn parented it here.
        Plug plug = GetComponentInChildren<Plug>();
        DOTween.To((t) =>
        {
            // The lambda reads both positions on every update, so the spark follows a moving plug.
            plugSpark.transform.position = Vector3.Lerp(transform.position, plug.transform.position, t);
            
        }, 0, 1, 1);

        yield return new WaitForSeconds(0.3f);

        PoolMonoBehaviour returnSpark = pool.GetObject();
        // The second particle travels from the rope's minus-charge end back to the generator; it
        // reads rope.minusChargeObject every frame, so the object must keep a first child for the
        // whole tween.
        returnSpark.transform.position = rope.minusChargeObject.transform.GetChild(0).position;
        DOTween.To((t) =>
        {
            returnSpark.transform.position = Vector3.Lerp(rope.minusChargeObject.transform.GetChild(0).position, transform.position, t);

        }, 0, 1, 1);

        yield return new WaitForSeconds(0.3f);
        // This burst comes 0.6 s after the charge; with a laser, its spark starts at the same
        // moment and laser.OnConnected follows at 0.9 s.
        Instantiate(sparkParticle, transform.position, Quaternion.identity);
        
        //Laser
        Laser laser = plug.NoBatteryObject.GetComponent<Laser>();
        if(laser != null)
        {
            PoolMonoBehaviour gadgetSpark = pool.GetObject();
            // The start position set here is replaced on the tween's first update by the lerp from
            // GetHandGeneratorTransform.
            gadgetSpark.transform.position = Vector3.Lerp(laser.transform.position, Vector3.zero, 0.8f);

            DOTween.To((t) =>
            {
                gadgetSpark.transform.position = Vector3.Lerp(TransformExtention.GetHandGeneratorTransform().position, laser.transform.position, t);

            }, 0, 1, 1);
            yield return new WaitForSeconds(0.3f);

            Instantiate(sparkParticle, laser.transform.position, Quaternion.identity);
            laser.OnConnected();
        }
        // The checks are not exclusive: a gadget with more than one of these parts runs each stage
        // in turn, each adding 0.3 s.
        LightBulb lightBulb = plug.NoBatteryObject.GetComponent<LightBulb>();
        if (lightBulb != null)
        {
            PoolMonoBehaviour gadgetSpark = pool.GetObject();
            // DarkLight is read from the bulb's own object, so its position is the bulb's.
            gadgetSpark.transform.position = Vector3.Lerp(lightBulb.GetComponent<DarkLight>().transform.position, Vector3.zero, 0.8f);

            DOTween.To((t) =>
            {
                gadgetSpark.transform.position = Vector3.Lerp(TransformExtention.GetHandGeneratorTransform().position, lightBulb.GetComponent<DarkLight>().transform.position, t);

            }, 0, 1, 1);
            yield return new WaitForSeconds(0.3f);
            
            Instantiate(sparkParticle, lightBulb.GetComponent<DarkLight>().transform.position, Quaternion.identity);
            lightBulb.OnConnected();
        }

        // The car is also looked for among the gadget's children.
        MiniCar miniCar = plug.NoBatteryObject.GetComponentInChildren<MiniCar>();
        if (miniCar != null)
        {
            PoolMonoBehaviour gadgetSpark = pool.GetObject();
            gadgetSpark.transform.position = Vector3.Lerp(miniCar.transform.position, Vector3.zero, 0.8f);
            
            DOTween.To((t) =>
            {
                gadgetSpark.transform.position = Vector3.Lerp(TransformExtention.GetHandGeneratorTransform().position, miniCar.transform.position, t);

            }, 0, 1, 1);
            yield return new WaitForSeconds(0.3f);

            Instantiate(sparkParticle, miniCar.transform.position, Quaternion.identity);
            miniCar.OnConnected();
        }
        // Set last, and also set when none of the three parts was found.
        plug.NoBatteryObject.IsPowerOn = true;
    }
}
