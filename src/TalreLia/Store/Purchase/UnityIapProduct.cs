using TalreLia.Store.Purchase.Adapters;

namespace TalreLia.Store.Purchase
{
    /// <summary>
    /// Adapts a Unity IAP product to the shared Product type, so the purchase adapters can return
    /// it without exposing Unity IAP types to callers.
    /// </summary>
    public class UnityIapProduct : Product
    {

        /// <summary>
        /// The underlying Unity IAP product. Only this class can set it.
        /// </summary>
        public UnityEngine.Purchasing.Product UnityEngineProduct { get; private set; }

        public UnityIapProduct(UnityEngine.Purchasing.Product origin)
        {
        }
        
        public override UnityEngine.Purchasing.ProductDefinition GetDefinition()
        {
            return null;
        }

        public override UnityEngine.Purchasing.ProductMetadata GetMetadata()
        {
            return null;
        }

        public override bool IsAvailableToPurchase()
        {
            return default;
        }

        public override string GetTransactionID()
        {
            return null;
        }

        public override string GetReceipt()
        {
            return null;
        }
    }
}
