using System;
using UnityEngine;

namespace TalreLia.Store.Purchase
{
    /// <summary>
    /// Checks the store receipt that comes with a product. The signature is not verified here, so the
    /// receipt must at least be the store's own form and belong to this product and its transaction.
    /// </summary>
    public class Promotion
    {
        private const string GooglePlay = "GooglePlay";
        private const string AppleAppStore = "AppleAppStore";

        [Serializable]
        private class GooglePurchase
        {
            public string productId;
        }

        public bool IsProductValid(Product product)
        {
            if (!product.HasReceipt()) return false;
            try
            {
                UnityReceipt receipt = JsonUtility.FromJson<UnityReceipt>(product.GetReceipt());
                if (string.IsNullOrEmpty(receipt.TransactionID) || receipt.TransactionID != product.GetTransactionID()) return false;
                if (string.IsNullOrEmpty(receipt.Payload)) return false;
                if (receipt.Store == AppleAppStore) return true;
                if (receipt.Store != GooglePlay) return false;

                GooglePayload payload = JsonUtility.FromJson<GooglePayload>(receipt.Payload);
                if (string.IsNullOrEmpty(payload.json) || string.IsNullOrEmpty(payload.signature)) return false;
                return JsonUtility.FromJson<GooglePurchase>(payload.json).productId == product.StoreSpecificId;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
