/*
 * Abstract base for an in-app purchasable item. Subclasses supply the Unity Purchasing definition
 * and metadata, and Type, Price, CurrencyCode and the id-based keys read through them on every
 * access. Store availability, receipt and transaction id are left to subclasses.
 */
using UnityEngine.Purchasing;


namespace TalreLia.Store.Purchase {
    /// <summary>
    /// アプリ内に存在する購入可能商品の基底クラス
    /// </summary>
    public abstract class Product {
        /// <summary>
        /// Unityの定義上のid
        /// </summary>
        public string UnityProductId => this.GetDefinition().id;

        public ProductType Type => this.GetDefinition().type;
        public string StoreSpecificId { get; protected set; }

        public string Key => UnityProductId;

        public bool IsSubscription => Type == ProductType.Subscription;

        public decimal Price => GetMetadata().localizedPrice;

        public string CurrencyCode => GetMetadata().isoCurrencyCode;

        public abstract ProductDefinition GetDefinition();

        public abstract ProductMetadata GetMetadata();
        /// <summary>
        /// ストアに登録されているかどうか
        /// </summary>
        public abstract bool IsAvailableToPurchase();

        /// <summary>
        /// Defaults to false, so a subclass must override it to report a receipt.
        /// </summary>
        public virtual bool HasReceipt() { return false; }
        public abstract string GetTransactionID();
        public abstract string GetReceipt();
    }
}
