using System;

namespace JallaZo.MessageSender
{
    /// <summary>
    /// Reads an enum value from the name a native plugin sends.
    /// </summary>
    public static class EnumConverter<T> where T : struct, Enum
    {
        public static T Convert(string name)
        {
            return Enum.Parse<T>(name);
        }
    }
}
