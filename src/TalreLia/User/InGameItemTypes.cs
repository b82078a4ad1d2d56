/*
 * String keys for item types: skin and virtual coin, in lowercase.
 */
namespace TalreLia.User
{
    public static class InGameItemTypes
    {
        public const string 
            Skin       = "skin",
            VirtualCoin = "virtualcoin";
    }
}
