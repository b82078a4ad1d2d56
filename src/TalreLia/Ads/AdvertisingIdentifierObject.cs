using System;
using UnityEngine;

namespace TalreLia.Ads {
  public class AdvertisingIdentifierObject : SingletonMonoBehaviour<AdvertisingIdentifierObject> {
    private const string ObjectName = "AdvertisingIdentifierObject";
    private Action<string> onGotId;

    protected override void AwakeValidly() {
      gameObject.name = ObjectName;
    }

    public void GetAdvertisingIdentifier(Action<string> onGotId) {
#if UNITY_EDITOR
      onGotId("iOS advertising identifier is only available in iOS platform.");
#else
      if (Application.RequestAdvertisingIdentifierAsync((advertisingId, trackingEnabled, error) => onGotId(advertisingId))) {
        return;
      }
      var bridge = AdvertisingIdentifierObject.Instance;
      bridge.onGotId = onGotId;
      AdvertisingIdentifierObject._GetAdvertisingIdentifier(gameObject.name, nameof(OnRecievePluginCallback));
#endif
    }

    public void OnRecievePluginCallback(string message) {
      if (onGotId == null) {
        Debug.LogError("AdvertisingIdObject - Trying to return advertisingId but onGotId is null");
        return;
      }
#if UNITY_IPHONE
      // AppTrackingTransparency
      string advertisingId;
      TalreLia.Core.HCMessage[] hcMsg = TalreLia.Core.HCMessage.GetMessages(message);
      if (hcMsg.IsNullOrEmpty()) {
        advertisingId = null;
      }
      else if (hcMsg[0].IsError) {
        advertisingId = null;
      }
      else {
        advertisingId = hcMsg[0].Identifier;
      }

      onGotId(advertisingId);
#elif UNITY_ANDROID
      onGotId(message);
#endif
      onGotId = null;
    }

#if UNITY_IPHONE
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void _GetAdvertisingIdentifier(string gameObjectName, string callbackMethodName);
#else
    private static void _GetAdvertisingIdentifier(string gameObjectName, string callbackMethodName) {
#if UNITY_ANDROID
      TalreLia.Runtime.Components.AdvertisingIdentifier.getAdvertisingIdentifier();
#endif
    }
#endif
  }
}
