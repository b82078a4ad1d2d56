namespace TalreLia.User
{
    /// <summary>
    /// The counts that achievements are checked against: logins, plays and rewarded ads from the
    /// user data; posts, stamina recoveries and the consecutive counts as the game reports them.
    /// </summary>
    public class StatisticsManager
    {
        public int ConsecutiveLoginDays => UserDataManager.Instance.GetContinuousLoginDays();

        public int PlayCountOfTheDay => UserDataManager.Instance.GetGamesOfTheDay();

        public int RewardVideoWatchCountOfTheDay => UserDataManager.Instance.GetRewardsOfTheDay();

        public int AchievedPostCountOfTheDay { get; set; }

        public int StaminaRecoveryCountOfTheDay { get; set; }

        public int ConsecutiveStaminaRecoveryCount { get; set; }

        public int ConsecutiveRewardVideoWatchCount { get; set; }
    }
}
