/*
 * Maps an exact, case-sensitive name to its ConversionValueType member, like TryParse. A match
 * sets e and returns true. Any other string, null included, sets e to the enum default and returns
 * false.
 */
using System;

namespace TalreLia.User
{
	public static class ConversionValueTypeConverter
	{
		public static bool Convert(string s, out ConversionValueType e)
		{
			switch (s)
			{
			case "SetUserLevel":
				e = ConversionValueType.SetUserLevel;
				return true;
			case "GetHeartCount":
				e = ConversionValueType.GetHeartCount;
				return true;
			case "ConsumeHeartCount":
				e = ConversionValueType.ConsumeHeartCount;
				return true;
			case "GetVirtualCoinCount":
				e = ConversionValueType.GetVirtualCoinCount;
				return true;
			case "ConsumeVirtualCoinCount":
				e = ConversionValueType.ConsumeVirtualCoinCount;
				return true;
			case "GetPlayerSkinId":
				e = ConversionValueType.GetPlayerSkinId;
				return true;
			default:
				e = default(ConversionValueType);
				return false;
			}
		}
	}
}
