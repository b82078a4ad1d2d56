namespace TalreLia.Ads {
  /// <summary>
  /// Label and Amount have private setters, so instances keep default values: null label, zero
  /// amount.
  /// </summary>
  public class AdReward {
    public string Label { get; private set; }

    public float Amount { get; private set; }
  }
}
