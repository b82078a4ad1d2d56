namespace TalreLia.Ads {
  /// <summary>
  /// What a rewarded ad gives: its label and amount, set by the network that reports it.
  /// </summary>
  public class AdReward {
    public AdReward(string label, float amount) {
      Label = label;
      Amount = amount;
    }

    public string Label { get; private set; }

    public float Amount { get; private set; }
  }
}
