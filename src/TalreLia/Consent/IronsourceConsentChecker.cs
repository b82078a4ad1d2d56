/*
 * Stores an ironSource consent choice and applies it, through one lazily created instance. Init
 * reads the stored value with ConsentChecker.EvaluateConsent and hands it to
 * IronSource.Agent.setConsent. SetConsentedAll saves true under the same key through PluginPrefs
 * and applies it at once. Reset deletes that key.
 */
using System;

namespace TalreLia.Consent
{
    public class IronsourceConsentChecker : ConsentChecker
    {
        private static IronsourceConsentChecker instance = null;
        public static IronsourceConsentChecker Instance
        {
            get
            {
                if (instance == null)
                    instance = new IronsourceConsentChecker();

                return instance;
            }
        }

        private IronsourceConsentChecker()
        {

        }

        private const string KeyForConsent = "IronsourceConsent";

        /// <summary>
        /// Hands the kept consent to ironSource and reports it.
        /// </summary>
        public override void Init(TimeSpan timeout, Action<Status> finished)
        {
            var status = GetConsent();
            // A Failed status skips setConsent but is still passed to finished, so the callback
            // runs in every case.
            if (status != Status.Failed)
            {
                IronSource.Agent.setConsent(status == Status.Consented);
            }
            finished(status);
        }

        public override void SetConsentedAll()
        {
            PluginPrefs.Save(KeyForConsent, (bool?)true);
            IronSource.Agent.setConsent(true);
        }

        public override void Reset()
        {
            ConsentChecker.DeleteConsent(KeyForConsent);
        }

        public override Ternary GetSensitivity()
        {
            // Returns NotSet because this checker keeps no sensitivity value.
            return Ternary.NotSet;
        }

        public override ConsentChecker.Status GetConsent()
        {
            return ConsentChecker.EvaluateConsent(KeyForConsent);
        }
    }
}
