/*
 * Base class for per-network consent checkers. Subclasses override Init, GetConsent and the rest,
 * while ShouldShowIndicator and IsDecided both derive their answer from the overridden GetConsent.
 * EvaluateConsent and DeleteConsent are helpers for a consent kept as bool? under a key.
 */
namespace TalreLia.Consent
{
    using System;
    using UnityEngine;

    public class ConsentChecker
    {
        public enum Status
        {
            Insensitive,
            Consented,
            Denied,
            Unknown,
            Failed,
        } 

        /// <summary>
        /// Every status but Insensitive shows the indicator, Unknown and Failed included.
        /// </summary>
        public bool ShouldShowIndicator()
        {
            var status = GetConsent();

            switch (status)
            {
                case Status.Insensitive:
                    return false;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Unknown and Failed count as undecided.
        /// </summary>
        public bool IsDecided()
        {
            var status = GetConsent();

            switch (status)
            {
                case Status.Insensitive:
                    return true;

                case Status.Consented:
                    return true;

                case Status.Denied:
                    return true;
            }

            return false;
        }

        public virtual void Init(TimeSpan timeout, Action<Status> inited)
        {
            Debug.LogError("Not implemented.");
        }

        public virtual void SetConsentedAll()
        {
        }

        public virtual void Reset()
        {
        }

        public virtual Ternary GetSensitivity()
        {
            return new Ternary();
        }

        public virtual Status GetConsent()
        {
            Debug.LogError("Not implemented.");
            // new Status() is Insensitive, the first member, so without an override
            // ShouldShowIndicator returns false and IsDecided returns true.
            return new Status();
        }

        /// <summary>
        /// The consent kept under key: Failed while none is kept.
        /// </summary>
        protected static Status EvaluateConsent(string key)
        {
            var consent = PluginPrefs.Load<bool?>(key);
            if (consent == null)
            {
                return Status.Failed;
            }

            return consent.Value ? Status.Consented : Status.Denied;
        }

        protected static void DeleteConsent(string key)
        {
            PluginPrefs.Remove(key);
        }
    }
}
