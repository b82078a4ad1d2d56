/*
 * A fan gadget that puffs smoke while plugged in and, when first unplugged, blows off its
 * propeller and removes itself. Init marks it as not a battery and resets isEnd. OnConnected
 * starts every smoke particle system. OnDisconnected runs once per Init: it counts the time-up,
 * launches the propeller, slides the node points and waits for the last smoke system to die before
 * deactivating the whole object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SolroTix;
using UnityEngine;

public class VentilationFan : NoBatteryObject
{
    [SerializeField]
    private RotateTransform propeller;
    [SerializeField]
    private ParticleSystem[] smokeParticles;
    private bool isEnd;

    /// <summary>
    /// A point where a node of the network is attached to the fan.
    /// </summary>
    [System.Serializable]
    private class NodePoint
    {
        public GameObject ConnectNode;
    }
    [SerializeField]
    private NodePoint[] NodePoints;

    public override void Init()
    {
        base.Init();
        IsBattery = false;
        isEnd = false;
    }

    public override void OnConnected()
    {
        base.OnConnected();
        foreach (var p in smokeParticles)
        {
            p.Play();
        }
    }

    public override void OnDisconnected()
    {
        base.OnDisconnected();
        if (isEnd) return; // ノードの接続を切っただけだった場合や、処理後に抜いちゃった場合

        isEnd = true;
        CountUpUtility.AddOnOrOffCount(CountUpUtility.OnOrOffType.VentilationTimeUp);

        // The propeller gets its own body and an upward impulse, but the tween below sets its
        // position at each step, lifting it 3 units over 3 seconds with an InQuint ease before
        // hiding it.
        propeller.gameObject.AddComponent<Rigidbody>().AddForce(propeller.transform.up * 100, ForceMode.Impulse);
        var propellerTransform = propeller.transform;
        var startPosition = propellerTransform.position;

        DOTween.To((t) =>
        {
            propellerTransform.position = startPosition + new Vector3(0, t, 0);
        }, 0, 3, 3).SetEase(Ease.InQuint).SetLink(gameObject)
            .OnComplete(() => propeller.gameObject.SetActive(false));


        foreach (var node in NodePoints)
        {
            // Each ConnectNode gets SetX with values from 0 to 3 over 3 seconds; SetLink kills
            // these tweens if the fan object is destroyed.
            DOTween.To((t) =>
            {
                node.ConnectNode?.transform.SetX(t);

            }, 0, 3, 3).SetEase(Ease.InQuint).SetLink(gameObject)
                .OnComplete(() =>
                {
                    //最後のパーティクルが再生しきったらオブジェクトを消す
                    for (int i = 0; i < smokeParticles.Length; ++i)
                    {
                        var p = smokeParticles[i];
                        // Only the last smoke system is stopped and waited on. With several node
                        // points, each completion starts its own wait; with none, the fan is never
                        // deactivated here.
                        if (i == smokeParticles.Length - 1)
                        {
                            p.Stop();
                            StartCoroutine(WaitCanRemove());

                            IEnumerator WaitCanRemove()
                            {
                                while (p.IsAlive())
                                    yield return null;

                                gameObject.SetActive(false);
                            }
                        }
                    }
                });
        }
    }
}
