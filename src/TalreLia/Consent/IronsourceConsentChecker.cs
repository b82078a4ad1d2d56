using TalreLia.Advertisers;
using System;

namespace TalreLia.Consent
{
    /// <summary>
    /// Singleton checker that stores its consent under its own key and reports sensitivity as not
    /// set.
    /// </summary>
    public class IronsourceConsentChecker : ConsentChecker
    {
        private static IronsourceConsentChecker instance = null;
        public static IronsourceConsentChecker Instance
        {
            get
            {
                // Created lazily on first access; the check is not locked, so concurrent first
                // calls could each construct one.
                if (instance == null)
                    instance = new IronsourceConsentChecker();

                return instance;
            }
        }

        private IronsourceConsentChecker()
        {

        }

        /// <summary>
        /// Storage key shared by Reset and GetConsent, so both act on the same saved entry.
        /// </summary>
        private const string KeyForConsent = "IronsourceConsent";

        public override void Init(TimeSpan timeout, Action<Status> finished)
        {

        }

        public override void SetConsentedAll()
        {

        }

        public override void Reset()
        {
            // Deleting the saved entry makes the next GetConsent evaluate as if nothing was
            // stored.
            ConsentChecker.DeleteConsent(KeyForConsent);
        }

        public override Ternary GetSensitivity()
        {
            // Always NotSet, so callers cannot learn a sensitivity answer from this checker.
            return Ternary.NotSet;
        }

        public override ConsentChecker.Status GetConsent()
        {
            return ConsentChecker.EvaluateConsent(KeyForConsent);
        }
    }
}
