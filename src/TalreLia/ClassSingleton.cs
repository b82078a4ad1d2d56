namespace TalreLia
{
    /// <summary>
    /// Questions about the running player that the framework asks in one place.
    /// </summary>
    public static class ClassSingleton
    {
        /// <summary>
        /// True while the editor plays through Unity Remote on a device; a built player never is.
        /// </summary>
        public static bool IsConnectedRemote()
        {
#if UNITY_EDITOR
            return UnityEditor.EditorApplication.isRemoteConnected;
#else
            return false;
#endif
        }
    }
}
