using System;

namespace TalreLia.Ads {
  /// <summary>
  /// Values are set only by subclasses, since every setter is protected; AdFormat alone can be set
  /// from outside, through SetAdFormat.
  /// </summary>
  public class AdRevenue {
    public double Revenue { get; protected set; }

    public string CurrencyCode { get; protected set; }

    public string AdNetwork { get; protected set; }

    public AdType AdType { get; protected set; }

    public string AdUnitId { get; protected set; }

    public string AdPlacementId { get; protected set; }

    public string RevenuePrecision { get; protected set; }
    private string adForamt;
    public string AdFormat => adForamt;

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
