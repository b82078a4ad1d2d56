/*
 * A lazily created singleton checker for the AppLovin MAX SDK that sets the SDK's consent flags
 * once it reports it is initialized, choosing by the user's consent geography. GDPR users get the
 * consent kept under this checker's key, which SetConsentedAll saves after the AdMob consent is
 * set. Other users follow the sensitivity that AdmobConsentChecker has kept. Outcomes are kept in
 * PluginPrefs under keys separate from the AdMob ones, and are read back by GetSensitivity and
 * GetConsent.
 */
namespace TalreLia.Consent
{
    using System;
    using UnityEngine;

    public class ApplovinConsentChecker : ConsentChecker
    {
        public static ApplovinConsentChecker Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ApplovinConsentChecker();
                }
                return instance;
            }
        }
        private static ApplovinConsentChecker instance;

        private ApplovinConsentChecker()
        {
        }

        private const string KeyForSensitivity = "ApplovinSensitivity";
        private const string KeyForConsent = "ApplovinConsent";

        /// <summary>
        /// inited is called from the SDK's initialized event, not from Init itself, and each call
        /// of Init adds one more handler to that event.
        /// </summary>
        public override void Init(TimeSpan timespan, Action<Status> inited)
        {
            // Need Applovin Initialize first
            MaxSdkCallbacks.OnSdkInitializedEvent += (sdkConfiguration) =>
            {
                Log.Debug(this, $"Initialized.");

                // Consent is set to true first; the GDPR branch below sets the consent kept for the
                // user instead, and the AdMob-sensitive branch sets it back to false.
                MaxSdk.SetHasUserConsent(true);

                switch (sdkConfiguration.ConsentFlowUserGeography)
                {
                    // Gdpr reports the consent kept so far (given through the AdMob consent form).
                    case MaxSdk.ConsentFlowUserGeography.Gdpr:
                        {
                            // EU, UK
                            // Must show indicator
                            // Show indicator forever
                            PluginPrefs.Save(KeyForSensitivity, (bool?)true);
                            // With nothing kept yet, GetConsent is Failed, so the SDK is told
                            // there is no consent and inited reports Failed.
                            MaxSdk.SetHasUserConsent(GetConsent() == Status.Consented);
                            inited(GetConsent());
                        }
                        break;

                    case MaxSdk.ConsentFlowUserGeography.Other:
                        {
                            // Check google sensitivity
                            var admobStatus = AdmobConsentChecker.Instance.GetSensitivity();

                            switch (admobStatus)
                            {
                                // Insensitive in okay.
                                case Ternary.False:
                                    {
                                        MaxSdk.SetIsAgeRestrictedUser(false);
                                        // Consent stays true as set before the switch, and is kept
                                        // as such.
                                        Keep(false, true);
                                        inited(Status.Insensitive);
                                    }
                                    break;

                                // How to check the reason?
                                case Ternary.Unknown:
                                    {
                                        // Nothing is kept, so this checker's GetSensitivity and
                                        // GetConsent stay as they were.
                                        MaxSdk.SetIsAgeRestrictedUser(false);
                                        inited(Status.Failed);
                                    }
                                    break;

                                // Non-personalized ads in okay.
                                case Ternary.True:
                                    {
                                        // Sensitivity is kept as true and consent as false, yet
                                        // inited reports Consented, so a later GetConsent returns
                                        // Denied.
                                        MaxSdk.SetHasUserConsent(false);
                                        Keep(true, false);
                                        inited(Status.Consented);
                                    }
                                    break;

                                default:
                                    throw new ImpossibleSwitchCaseException();
                            }
                        }
                        break;

                    // An unknown geography is reported as such.
                    default:
                        // Nothing is kept, and the SDK keeps the consent of true set above.
                        inited(Status.Unknown);
                        break;
                }
            };
        }

        /// <summary>
        /// Keeps the sensitivity and the consent that Init has told the SDK.
        /// </summary>
        private void Keep(bool sensitivity, bool consent)
        {
            PluginPrefs.Save(KeyForSensitivity, (bool?)sensitivity);
            PluginPrefs.Save(KeyForConsent, (bool?)consent);
        }

        public override void SetConsentedAll()
        {
            // Called by AdmobConsentChecker once the AdMob plugin answers; the kept sensitivity is
            // left as it is.
            MaxSdk.SetIsAgeRestrictedUser(false);
            MaxSdk.SetHasUserConsent(true);
            PluginPrefs.Save(KeyForConsent, (bool?)true);
        }

        public override void Reset()
        {
            PluginPrefs.Remove(KeyForSensitivity);
            PluginPrefs.Remove(KeyForConsent);
        }

        public override Ternary GetSensitivity()
        {
            var sensitivityToDisplay = PluginPrefs.Load<bool?>(KeyForSensitivity);
            if (sensitivityToDisplay == null)
            {
                return Ternary.Unknown;
            }

            return sensitivityToDisplay.Value ? Ternary.True : Ternary.False;
        }

        public override Status GetConsent()
        {
            var consent = PluginPrefs.Load<bool?>(KeyForConsent);
            if (consent == null)
            {
                return Status.Failed;
            }

            return consent.Value ? Status.Consented : Status.Denied;
        }
    }
}
