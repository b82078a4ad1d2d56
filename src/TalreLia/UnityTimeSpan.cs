/*
 * Stores a duration as separate hours, minutes and fractional seconds so Unity can serialize it.
 * The implicit conversion rebuilds a TimeSpan on demand, and isZero and every comparison go
 * through that conversion.
 */
using System;
using UnityEngine;

namespace TalreLia
{
    /// <summary>A TimeSpan that Unity can serialize: hours, minutes and seconds.</summary>
    [Serializable]
    public class UnityTimeSpan
    {
        [SerializeField]
        private int hours;

        [SerializeField]
        private int minutes;

        [SerializeField]
        private float seconds;

        public UnityTimeSpan(int hours, int minutes, float seconds)
        {
            this.hours = hours;
            this.minutes = minutes;
            this.seconds = seconds;
        }

        public UnityTimeSpan(float seconds) : this(0, 0, seconds)
        {
        }

        public static UnityTimeSpan FromSeconds(float seconds)
        {
            return new UnityTimeSpan(seconds);
        }

        public bool isZero
        {
            get { return (TimeSpan)this == TimeSpan.Zero; }
        }

        public static implicit operator TimeSpan(UnityTimeSpan span)
        {
            // Example: 1 h, 30 min and 15.5 s give 01:30:15.5. The fields may go past their usual
            // range, so 90 seconds adds a minute and a half. A null span throws here.
            return new TimeSpan(span.hours, span.minutes, 0) + TimeSpan.FromSeconds(span.seconds);
        }
    }
}
