namespace TalreLia
{
    /// <summary>
    /// Reaches the saved data of type T, a settings object such as SaveData.
    /// </summary>
    public static class DataManager<T> where T : SettingsObject<T>, IInitializable
    {
        public static T Value => SettingsObject<T>.Instance;
    }
}
