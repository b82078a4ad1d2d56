using System;
using System.Linq;

namespace TalreLia.RemoteConfig
{
    /// <summary>
    /// Marks a member of a scene's MonoBehaviour that takes its remote config value, under the given
    /// keys or else under the member's name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class PullFromRemoteConfig : Attribute
    {
        private static readonly Type[] BindableTypes =
            { typeof(bool), typeof(float), typeof(double), typeof(int), typeof(long), typeof(string) };

        private readonly string[] keys;

        public PullFromRemoteConfig(params string[] keys)
        {
            this.keys = keys;
        }

        /// <summary>
        /// The member's keys on a target; null when a member of this type cannot be bound.
        /// </summary>
        public Func<object, string[]> ToIndexGetter(Type type)
        {
            if (!BindableTypes.Contains(type))
            {
                return null;
            }

            return target => keys;
        }
    }
}
