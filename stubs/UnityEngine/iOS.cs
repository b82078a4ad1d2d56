// Stand-in for Unity's iOS API (UnityEngine.iOS.Device): the in-app review sheet exists only on iOS, so elsewhere
// the request is refused. Prints what it was asked. Not Unity's code.
using System;

namespace UnityEngine.iOS
{
    public static class Device
    {
        public static bool RequestStoreReview()
        {
            bool shown = Application.platform == RuntimePlatform.IPhonePlayer;
            Console.WriteLine("[review] in-app review requested: " + (shown ? "shown" : "not available on " + Application.platform));
            return shown;
        }
    }
}
