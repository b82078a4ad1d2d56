// Waits out of the build for the store's Product (TalreLia.Store.Purchase).
using TalreLia.Store.Purchase;

namespace TalreLia.Analytics
{
    public partial class AnalyticsServices
    {
        public void SendPurchaseEvent(Product product)
        {
            AnalyticsManager.Instance.SendPurchaseEvent(product);
        }
    }
}
