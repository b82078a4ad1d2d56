namespace TalreLia.Analytics
{
    /// <summary>
    /// The level the player is on, as analytics reports it.
    /// </summary>
    public static class LevelProgress
    {
        public static Level CurrentLevel => new Level(MainStageManager.Instance.MustClearStageNum);

        public class Level
        {
            public Level(int numberInBundle)
            {
                NumberInBundle = numberInBundle;
                Id = numberInBundle.ToString();
            }

            public int NumberInBundle { get; }

            public string Id { get; }
        }
    }
}
