/*
 * A lazily created singleton checker that asks AdmobConsentObject for the user's AdMob consent
 * status and keeps the outcome in PluginPrefs as two nullable booleans: whether consent applies to
 * the user and whether it was given. Init maps the plugin's status onto ConsentChecker.Status.
 * GetSensitivity and GetConsent read the kept values back, and Reset removes them.
 * SetConsentForAdmob sends consent to the plugin and, after the answer, also marks the AppLovin
 * and ironSource checkers as consented.
 */
namespace TalreLia.Consent
{
    using System;

    public class AdmobConsentChecker : ConsentChecker
    {
        public static AdmobConsentChecker Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AdmobConsentChecker();
                }
                return instance;
            }
        }
        private static AdmobConsentChecker instance;

        public const string AdmobPublisherIdentifier = "pub-0000000000000000";

        private AdmobConsentChecker()
        {
        }

        /// <summary>
        /// Kept as bool?: true means consent applies, false means it does not, and no entry means
        /// it is not yet known.
        /// </summary>
        private const string KeyForSensitivity = "AdmobSensitivity";
        private const string KeyForConsent = "AdmobConsent";

        public override void Init(TimeSpan timeout, Action<Status> inited)
        {
            AdmobConsentObject.Instance.CheckConsent((status) =>
            {
                if (status == AdmobConsentObject.Status.Insensitive)
                {
                    // Consent does not apply, so it is kept as granted.
                    PluginPrefs.Save(KeyForSensitivity, (bool?)false);
                    PluginPrefs.Save(KeyForConsent, (bool?)true);

                    inited(Status.Insensitive);
                }
                else if (status == AdmobConsentObject.Status.Failed)
                {
                    // A failure saves nothing. With a sensitivity kept from an earlier check it
                    // reports Unknown; with none it reports Failed.
                    var sensitivityToDisplay = PluginPrefs.Load<bool?>(KeyForSensitivity);
                    if (sensitivityToDisplay == null)
                    {
                        inited(Status.Failed);
                        return;
                    }

                    inited(Status.Unknown);
                }
                else
                {
                    PluginPrefs.Save(KeyForSensitivity, (bool?)true);
                    // Personalized gives Consented, while NonPersonalized and Unknown both give
                    // Denied, with sensitivity kept as true.
                    var consented = (bool?)(status == AdmobConsentObject.Status.Personalized);
                    PluginPrefs.Save(KeyForConsent, consented);

                    inited(consented.Value ? Status.Consented : Status.Denied);
                }
            });
        }

        public override void SetConsentedAll()
        {
            SetConsentForAdmob();
        }

        public void SetConsentForAdmob()
        {
            // Always sends consent as true; it is kept, and other networks are updated, only after
            // the plugin answers.
            AdmobConsentObject.Instance.SetConsent((status) =>
            {
                PluginPrefs.Save(KeyForConsent, (bool?)true);
                SetConsentForOtherNetworks();
            }, true);
        }

        private void SetConsentForOtherNetworks()
        {
            ApplovinConsentChecker.Instance.SetConsentedAll();
            IronsourceConsentChecker.Instance.SetConsentedAll();
        }

        public override void Reset()
        {
            // Afterwards GetSensitivity returns Unknown and GetConsent returns Failed until
            // something is saved again.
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
