// Stand-in for Unity's Handheld (the device's vibrator): prints each vibration. Not Unity's code.
using System;

namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("[vibration] vibrate");
    }
}
