using System.Collections.Generic;

namespace TalreLia.CraftLog
{
    /// <summary>
    /// The run's log of in-game item events, each entry with its tag.
    /// </summary>
    public class LogManager
    {
        public enum GetLogTag
        {
            CoinGet,
            StaminaRefill,
        }

        public static LogManager Instance { get; } = new LogManager();

        public List<KeyValuePair<GetLogTag, object>> Logs { get; } = new List<KeyValuePair<GetLogTag, object>>();

        public void AddLogWithTag(GetLogTag tag, object data)
        {
            Logs.Add(new KeyValuePair<GetLogTag, object>(tag, data));
        }
    }
}
