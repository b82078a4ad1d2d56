namespace Google.Play.Billing
{
    /// <summary>
    /// Represents the proration mode associated with a <see cref="GooglePlayStore"/> subscription payment. 
    /// </summary>
    /// <remarks>
    /// During a subscription cycle, a user pays for a specific service for a specific period of time (such as 1 month). 
    /// The length of that period is called the <i>subscription period</i>. After a user pays, he or she is entitled to 
    /// use the subscription until the end of the subscription period. At the end of the subscription period, the user 
    /// must pay for a new subscription period in order to continue service access.
    /// <para>
    /// However, after a user pays for one subscription, he or she might need to replace it with another. For example, 
    /// imagine a user has a monthly movie subscription that allows him or her to watch movies for one month. Midway 
    /// through the month, the user might decide to switch to a yearlong movie subscription that offers multiple 
    /// advantages. 
    /// </para>
    /// <para>
    /// Ordinarily, the user would use the yearlong subscription after the expiration of his or her monthly 
    /// subscription. However, because the user wants to use the yearlong subscription earlier, he or she must replace 
    /// one subscription with another. In these scenarios, the <i>proration mode</i> determines how the subsequent 
    /// subscription (the yearlong subscription in this scenario) overlaps with or changes the value of the original 
    /// subscription (the monthly subscription in this scenario). 
    /// </para>
    /// For more information, see Google’s guide on 
    /// <see href="https://developer.android.com/google/play/billing/subscriptions#upgrade-downgrade"> How prorated 
    /// prices are calculated</see>.
    /// </remarks>
    /// <seealso cref="UnityEngine.Purchasing.StoreSpecific.PurchaseOptions"/>
    public enum GooglePlayStoreProrationMode
    {
        // CAUTION!
        // Values must stay in sync with Prorations class in unity\com.unity.purchasing\Runtime\StoreSpecific\Google\Google_Subscriptions.cs

        /// <summary>
        /// Represents an undefined proration timing, to indicate that its value should be ignored.
        /// </summary>
        Unknown = 0,

        /// <summary>Replace the subscription immediately, prorating the remaining time.</summary>
        ImmediateWithTimeProration = 1,

        /// <summary>Replace the subscription immediately and charge the prorated price.</summary>
        ImmediateAndChargeProratedPrice = 2,

        /// <summary>Replace the subscription immediately, with no proration.</summary>
        ImmediateWithoutProration = 3
    }
}
