using System;
using System.Collections.Generic;
using System.Linq;

namespace TalreLia.User
{
    /// <summary>
    /// The user's Achievement assets (those of AchievementManager) and the statistics they are
    /// checked against.
    /// </summary>
    public class AchievementsManager
    {
        public static AchievementsManager Instance { get; } = new AchievementsManager();

        /// <summary>
        /// For achievements unlocked outside AchievementManager's checks; AchievementManager passes
        /// them on to its listeners.
        /// </summary>
        public static event Action<IEnumerable<AchievementContainer>> OnAchievementUnlocked;

        public StatisticsManager StatisticsManager { get; } = new StatisticsManager();

        public IEnumerable<Achievement> Achievements => AchievementManager.Instance.Achievements.OfType<Achievement>();

        public class AchievementContainer
        {
            public Achievement Achievement;
        }
    }
}
