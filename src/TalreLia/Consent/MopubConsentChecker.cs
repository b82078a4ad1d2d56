/*
 * Lazily created single instance for MoPub consent. It holds storage keys for sensitivity and
 * consent, plus fields for a start time, a timeout and a bool callback. The private constructor
 * leaves Instance as the only way to obtain an object.
 */
using System;
using UnityEngine;

namespace TalreLia.Consent
{
    public class MopubConsentChecker : ConsentChecker
    {
        private static MopubConsentChecker instance = null;
        public static MopubConsentChecker Instance
        {
            get
            {
                if (instance == null)
                    instance = new MopubConsentChecker();

                return instance;
            }
        }

        private const string KeyForSensitivity = "MopubSensitivity";
        private const string KeyForConsent = "MopubConsent";

        private DateTime waited;
        private Action<bool> finished;
        private TimeSpan timeout;

        private MopubConsentChecker()
        {

        }
    }
}
