/*
 * A single Unity object that bridges to a native Android consent plugin through static
 * AndroidJavaClass calls. Each request stores its callback in a field and then calls the native
 * method of the same name. The reply arrives as a text message in OnRecievePluginCallback, which
 * reads the method name and status from it and invokes the stored callback for that method. The
 * object is renamed to ObjectName and kept across scene loads.
 */
namespace TalreLia.Consent
{
    using System;
    using UnityEngine;
    using JallaZo.MessageSender;

    public class AdmobConsentObject : SingletonMonoBehaviour<AdmobConsentObject>
    {
        private const string ObjectName = "AdmobConsentObject";

        public enum Status
        {
            Unknown,
            Personalized,
            NonPersonalized,
            Insensitive,
            Failed,
        }

        /// <summary>
        /// One pending callback per method: a second request before the reply overwrites the first
        /// callback, so only the later one runs.
        /// </summary>
        private Action<Status> onChecked;
        private Action<Status> onSet;
        private Action<Status> onGot;

        protected override void AwakeValidly()
        {
            DontDestroyOnLoad(gameObject);
            gameObject.name = ObjectName;
        }

        public void CheckConsent(Action<Status> onChecked)
        {
            // Required here because the reply handler calls onChecked without a null check, unlike
            // the set and get callbacks.
            if (onChecked == null)
            {
                throw new ArgumentException("onChecked must not be null.");
            }

            this.onChecked = onChecked;

            _CheckConsent(AdmobConsentChecker.AdmobPublisherIdentifier);
        }

        private const string MethodValueSplitter = ":";
        private const string ValueSeparater = ",";

        private const string CheckConsentMethod = "CheckConsent";
        private const string SetConsentMethod = "SetConsent";
        private const string GetConsentMethod = "GetConsent";

        private static AndroidJavaClass _manager;

        /// <summary>
        /// Static, so the class is looked up once on first use and shared by every call.
        /// </summary>
        private static AndroidJavaClass manager
        {
            get
            {
                if (_manager == null)
                {
                    _manager = new AndroidJavaClass("com.example.consent.AdmobConsentPlugin");
                }
                return _manager;
            }
        }

        private static void _CheckConsent(string publisherIdentifier)
        {
            manager.CallStatic(CheckConsentMethod, publisherIdentifier);
        }

        public void SetConsent(bool consented)
        {
            SetConsent(null, consented);
        }

        public void SetConsent(Action<Status> onSet, bool consented)
        {
            this.onSet = onSet;

            _SetConsent(consented);
        }

        private static void _SetConsent(bool isConsented)
        {
            manager.CallStatic(SetConsentMethod, isConsented);
        }

        public void GetConsent(Action<Status> onGot = null)
        {
            this.onGot = onGot;

            _GetConsent();
        }

        private static void _GetConsent()
        {
            manager.CallStatic(GetConsentMethod);
        }

        /// <summary>
        /// Expects "method&lt;splitter&gt;status&lt;separator&gt;...". Only the first value is
        /// used; a message without the splitter throws on parts[1].
        /// </summary>
        public void OnRecievePluginCallback(string message)
        {
            var parts = message.Split(MethodValueSplitter[0]);

            // For "SetConsent:Personalized,extra", parts[0] is "SetConsent" and the status text is
            // "Personalized", which is converted by enum name.
            var statusStr = parts[1].Split(ValueSeparater[0])[0];
            var status = Convert(statusStr);

            // A method name matching none of the three is ignored after its status has been
            // converted.
            switch (parts[0])
            {
                case CheckConsentMethod:
                    onChecked(status);
                    break;

                case SetConsentMethod:
                    onSet?.Invoke(status);
                    break;

                case GetConsentMethod:
                    onGot?.Invoke(status);
                    break;
            }
        }

        private Status Convert(string key)
        {
            return EnumConverter<Status>.Convert(key);
        }
    }
}
