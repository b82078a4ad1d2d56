using System;
using TalreLia.Consent;
using UnityEngine;

public static partial class GameScene
{
    /// <summary>
    /// The skip button waits for its ad. At the app's start (once): the consent object, the consent each
    /// checker keeps, then the checks: AdMob's answer (in the GDPR region, the consent form's) is kept and,
    /// where ads may be personalised, handed to every network; each checker reports what it decides.
    /// </summary>
    private static void AdsAndConsent(GameObject skipButton)
    {
        skipButton.AddComponent<RewardButtonInteractableController>();
        if (GameObject.Find("AdmobConsentObject") != null)
            return;
        Obj("AdmobConsentObject", null, typeof(AdmobConsentObject));
        Debug.Log($"consent kept: AdMob {AdmobConsentChecker.Instance.GetConsent()}, AppLovin {ApplovinConsentChecker.Instance.GetConsent()}, ironSource {IronsourceConsentChecker.Instance.GetConsent()}");
        var timeout = TimeSpan.FromSeconds(5);
        ApplovinConsentChecker.Instance.Init(timeout, status => Debug.Log("AppLovin consent " + status));
        AdmobConsentChecker.Instance.Init(timeout, status =>
        {
            Debug.Log("AdMob consent " + status);
            if (status == ConsentChecker.Status.Consented || status == ConsentChecker.Status.Insensitive)
                AdmobConsentChecker.Instance.SetConsentedAll();
            IronsourceConsentChecker.Instance.Init(timeout, ironSource => Debug.Log("ironSource consent " + ironSource));
        });
    }
}
