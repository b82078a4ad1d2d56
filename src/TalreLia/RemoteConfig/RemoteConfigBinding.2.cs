using System.Collections.Generic;

namespace TalreLia.RemoteConfig
{
    public abstract class RemoteConfigBinding
    {
        public string Key;

        public abstract void UpdateValue();
        /// <summary>
        /// The caller owns the defaults dictionary; bindings write into it, since nothing is
        /// returned.
        /// </summary>
        public abstract void RegisterSelfWith(Dictionary<string, object> defaults);
    }
}
