using System;

namespace TalreLia.Ads {
  /// <summary>
  /// Values are set by the constructor or by subclasses, since every setter is protected; AdFormat
  /// alone can be set from outside, through SetAdFormat.
  /// </summary>
  public class AdRevenue {
    public AdRevenue(double revenue, string currencyCode, string adNetwork, AdType adType, string adUnitId, string adPlacementId, string revenuePrecision) {
      Revenue = revenue;
      CurrencyCode = currencyCode;
      AdNetwork = adNetwork;
      AdType = adType;
      AdUnitId = adUnitId;
      AdPlacementId = adPlacementId;
      RevenuePrecision = revenuePrecision;
    }

    public double Revenue { get; protected set; }

    public string CurrencyCode { get; protected set; }

    public string AdNetwork { get; protected set; }

    /// <summary>
    /// The known network that AdNetwork names (case aside), else Unknown.
    /// </summary>
    public AdRevenueNetworkId NetworkId => Enum.TryParse(AdNetwork, true, out AdRevenueNetworkId id) ? id : AdRevenueNetworkId.Unknown;

    public AdType AdType { get; protected set; }

    public string AdUnitId { get; protected set; }

    public string AdUnitIdentifier => AdUnitId;

    public string AdPlacementId { get; protected set; }

    public string RevenuePrecision { get; protected set; }
    private string adForamt;
    public string AdFormat => adForamt;

    public string AdFormatName => AdFormat;

    public void SetAdFormat(string value) {
      adForamt = value;
    }

    /// <summary>
    /// AdFormat is left out of this text, so two revenues differing only in format print the same.
    /// </summary>
    public override string ToString() {
      return String.Format("AdRevnue - Revenue = {0}, CurrencyCode = {1}, AdNetwork  = {2}, AdType = {3}, AdUnitId = {4}, AdPlacementId = {5}, RevenuePrecision {6}", Revenue, CurrencyCode, AdNetwork, AdType, AdUnitId, AdPlacementId, RevenuePrecision);
    }
  }
}
