namespace TalreLia
{
    /// <summary>
    /// The framework's debug log: each line names the type that writes it.
    /// </summary>
    public static class Log
    {
        public static void Debug(object sender, string message)
        {
            UnityEngine.Debug.Log($"[{sender.GetType().Name}] {message}");
        }
    }
}
