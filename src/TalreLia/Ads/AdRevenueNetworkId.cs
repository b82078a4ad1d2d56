namespace TalreLia.Ads {
  /// <summary>
  /// The ad networks that revenue is reported from.
  /// </summary>
  public enum AdRevenueNetworkId {
    Unknown = 0,
    AppLovin = 1,
    AdMob = 2,
    Facebook = 3,
    UnityAds = 4,
  }
}
