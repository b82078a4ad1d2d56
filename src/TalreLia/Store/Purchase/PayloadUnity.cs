/*
 * Holds a Unity receipt's store, transaction and payload, and Google's JSON and signature.
 */
using UnityEngine.Purchasing;

namespace TalreLia.Store.Purchase
{
    public class UnityReceipt
    {
        public string Store;
        public string TransactionID;
        public string Payload;
    }
    
    public class GooglePayload
    {
        public string json;
        public string signature;
    }
}
