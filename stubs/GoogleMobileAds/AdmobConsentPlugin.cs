// Stand-in for the game's Android consent plugin over Google's User Messaging Platform (the Java class
// com.example.consent.AdmobConsentPlugin): on a device outside the GDPR region no consent is needed; inside it the
// consent form is shown until the user taps Consent or DoNotConsent. The answer is kept on the device and sent
// back to the AdmobConsentObject as "Method:Status". Not the plugin's or Google's code.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.example.consent
{
    public static class AdmobConsentPlugin
    {
        private const string StatusKey = "UMP.ConsentStatus";

        private static void Reply(string method, string status)
        {
            Console.WriteLine($"[consent] {method}: {status}");
            GameObject.Find("AdmobConsentObject")?.SendMessage("OnRecievePluginCallback", method + ":" + status);
        }

        private static string Stored => PlayerPrefs.GetString(StatusKey, null);

        public static void CheckConsent(string publisherIdentifier)
        {
            if (!StandIn.Device.IsInGdprRegion)
                Reply("CheckConsent", "Insensitive");
            else if (Stored != null)
                Reply("CheckConsent", Stored);
            else if (GameObject.Find("ConsentForm") == null)
                ShowForm();
        }

        public static void SetConsent(bool isConsented)
        {
            Store(isConsented);
            Reply("SetConsent", Stored);
        }

        public static void GetConsent() => Reply("GetConsent", Stored ?? "Unknown");

        private static void Store(bool consented)
        {
            PlayerPrefs.SetString(StatusKey, consented ? "Personalized" : "NonPersonalized");
            PlayerPrefs.Save();
        }

        private static void ShowForm()
        {
            Console.WriteLine("[consent] form shown");
            var form = new GameObject("ConsentForm", typeof(RectTransform));
            UnityEngine.Object.DontDestroyOnLoad(form);
            new GameObject("Message", typeof(RectTransform), typeof(Text)).transform.SetParent(form.transform);
            form.GetComponentInChildren<Text>().text = "May we use your data to show you personalised ads?";
            foreach (var consented in new[] { true, false })
            {
                var button = new GameObject(consented ? "Consent" : "DoNotConsent", typeof(RectTransform), typeof(Button));
                button.transform.SetParent(form.transform);
                button.GetComponent<Button>().onClick.AddListener(() =>
                {
                    UnityEngine.Object.Destroy(form);
                    Store(consented);
                    Reply("CheckConsent", Stored);
                });
            }
        }
    }
}
