/*
 * Presents a Unity IAP product as the package's Product type by forwarding each query to the
 * wrapped store product, so availability, receipt and transaction values are read fresh on every
 * call.
 */
using TalreLia.Store.Purchase.Adapters;

namespace TalreLia.Store.Purchase
{
    public class UnityIapProduct : Product
    {

        public UnityEngine.Purchasing.Product UnityEngineProduct { get; private set; }

        public UnityIapProduct(UnityEngine.Purchasing.Product origin)
        {
            UnityEngineProduct = origin;
            // Copied once at construction rather than read on demand; origin must not be null,
            // because reading its definition would throw.
            StoreSpecificId = origin.definition.storeSpecificId;
        }
        
        public override UnityEngine.Purchasing.ProductDefinition GetDefinition()
        {
            return UnityEngineProduct.definition;
        }

        public override UnityEngine.Purchasing.ProductMetadata GetMetadata()
        {
            return UnityEngineProduct.metadata;
        }

        public override bool IsAvailableToPurchase()
        {
            return UnityEngineProduct.availableToPurchase;
        }

        public override bool HasReceipt()
        {
            return UnityEngineProduct.hasReceipt;
        }

        public override string GetTransactionID()
        {
            return UnityEngineProduct.transactionID;
        }

        public override string GetReceipt()
        {
            return UnityEngineProduct.receipt;
        }
    }
}
