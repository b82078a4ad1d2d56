using UnityEngine;

namespace TalreLia.Store.Rate
{
    /// <summary>
    /// What the running game knows about its player.
    /// </summary>
    public class GameContext
    {
        public static GameContext Instance { get; } = new GameContext();

        public User UserData { get; } = new User();

        public class User
        {
            /// <summary>
            /// The device's id stands for the player, who has no account.
            /// </summary>
            public string Id => SystemInfo.deviceUniqueIdentifier;
        }
    }
}
