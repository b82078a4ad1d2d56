// Waits out of the build for the store's Product (TalreLia.Store.Purchase) and the purchase event key.
using TalreLia.Store.Purchase;

namespace TalreLia.Analytics
{
    public partial class AnalyticsManager
    {
        public void SendPurchaseEvent(Product product)
        {
            var parameters = new UserDataCustomParameters()
                .Add("content_id", product.Key)
                .Add("content_type", "product")
                .Add("transaction_type", product.IsSubscription ? "subscription" : "purchase");

            // Subscriptions carry an extra "initial" action; one-off purchases omit the parameter.
            if (product.IsSubscription) parameters.Add("subscribe_action", "initial");

            // Price and currency code are passed positionally after the key, so adapters must read
            // them in this order.
            SendEvent(new UserDataEventKey(UserDataEventIds.Purchase, parameters), product.Price, product.CurrencyCode);
        }
    }
}
