using System.Globalization;

namespace TalreLia.User
{
    public static class UIUtility
    {
        /// <summary>
        /// A coin amount with thousands separators, e.g. 1,500.
        /// </summary>
        public static string CoinStrFormatted(int coin)
        {
            return coin.ToString("N0", CultureInfo.InvariantCulture);
        }
    }
}
