using System;
using System.Collections.Generic;

namespace TalreLia.RemoteConfig {
    /// <summary>
    /// Ties one remote-config key to a getter and setter, plus the default that is put into the
    /// defaults map.
    /// </summary>
    public class RemoteConfigBinding<T> : RemoteConfigBinding {

        private bool hasRegistered;

        public T DefaultValue;
        public Func<string, T> Getter;
        public Action<T> Setter;

        public RemoteConfigBinding(string key, T defaultValue, Func<string, T> getter, Action<T> setter) : base(key) {

            DefaultValue = defaultValue;
            Getter = getter;
            Setter = setter;
        }

        /// <summary>
        /// Throws if Getter is null; only Setter is null-checked.
        /// </summary>
        public override void UpdateValue() => Setter?.Invoke(Getter(key));

        public override void RegisterSelfWith(Dictionary<string, object> defaults) {

            // Registers once per instance; later calls do nothing, even with a different
            // dictionary.
            if (hasRegistered) return;
            hasRegistered = true;

            AddDefaultValueTo(defaults);
        }

        void AddDefaultValueTo(Dictionary<string, object> defaults) {

            // When keys repeat, the first registered default is kept.
            if (!defaults.ContainsKey(key))
                defaults.Add(key, DefaultValue);
        }

        public override string ToString() {

            return this.GetType().ToString() + ": key[" + key + "] == " + Getter(key)
                + " (DefaultValue == " + DefaultValue.ToString() + ")";

        }
    }
}
