using System.Collections.Generic;

namespace TalreLia.Analytics
{
    /// <summary>
    /// The named values a user data event carries besides its value and currency code.
    /// </summary>
    public class UserDataCustomParameters
    {
        public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

        public UserDataCustomParameters Add(string name, string value)
        {
            Values[name] = value;
            return this;
        }
    }
}
