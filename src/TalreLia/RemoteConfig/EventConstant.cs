/*
 * Keeps one shared event-name string so that every caller uses the same spelling.
 */
namespace TalreLia.RemoteConfig
{
    public static class EventConstant
    {
        public const string ON_FETCHED_FOR_AB_TEST = "OnFetchedForABTest";
    }
}
