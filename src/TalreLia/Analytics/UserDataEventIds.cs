namespace TalreLia.Analytics
{
    /// <summary>
    /// The names of the user data events.
    /// </summary>
    public static class UserDataEventIds
    {
        public const string Purchase = "purchase";
    }
}
