/*
 * Binds component fields and properties to remote config keys. A base binding gets its key lists
 * from KeyedIndexGetter applied to Target. It asks RemoteConfigBindingFactory for one typed child
 * binding per key, adds each child's default to a shared dictionary and keeps the child.
 * UpdateValue then passes to every child, whose getter reads its key and whose setter writes the
 * member. RegisterSelfWith has to run before UpdateValue, because the child list starts empty.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace TalreLia.RemoteConfig {
    /// <summary>
    /// A scene binding holds a MonoBehaviour's members marked to pull from remote config, with their
    /// keys; registered, it makes a typed binding for each key, and updating it updates them.
    /// </summary>
    public class RemoteConfigBinding
    {
        public string Key;
        public MonoBehaviour Target;
        /// <summary>
        /// Maps each member to a function that, given Target, returns the keys that member binds
        /// to.
        /// </summary>
        public Dictionary<MemberInfo, Func<object, string[]>> KeyedIndexGetter;

        private readonly List<RemoteConfigBinding> memberBindings = new List<RemoteConfigBinding>();

        public RemoteConfigBinding()
        {
        }

        protected RemoteConfigBinding(string key)
        {
            Key = key;
        }

        protected string key => Key;

        public virtual void UpdateValue() => memberBindings.ForEach(binding => binding.UpdateValue());

        public virtual void RegisterSelfWith(Dictionary<string, object> defaults)
        {
            foreach (var pair in KeyedIndexGetter)
            {
                var keys = pair.Value(Target);
                // An empty key array falls back to the member's own name, so a field named speed
                // with no keys binds to key speed. Several keys give several bindings that all
                // write the same member, and on update the last key's value is written last.
                foreach (var memberKey in keys.Length > 0 ? keys : new[] { pair.Key.Name })
                {
                    var binding = pair.Key is FieldInfo field
                        ? RemoteConfigBindingFactory.Create(memberKey, Target, field)
                        : RemoteConfigBindingFactory.Create(memberKey, Target, (PropertyInfo)pair.Key);
                    binding.RegisterSelfWith(defaults);
                    memberBindings.Add(binding);
                }
            }
        }
    }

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

        public override void UpdateValue() => Setter?.Invoke(Getter(key));

        public override void RegisterSelfWith(Dictionary<string, object> defaults) {

            // Later calls return at once, so a typed binding adds its default at most once.
            if (hasRegistered) return;
            hasRegistered = true;

            AddDefaultValueTo(defaults);
        }

        void AddDefaultValueTo(Dictionary<string, object> defaults) {

            // When several bindings share a key, the first default registered stays and later ones
            // are ignored.
            if (!defaults.ContainsKey(key))
                defaults.Add(key, DefaultValue);
        }

        public override string ToString() {

            return this.GetType().ToString() + ": key[" + key + "] == " + Getter(key)
                + " (DefaultValue == " + DefaultValue?.ToString() + ")";

        }
    }
}
