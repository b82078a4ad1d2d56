namespace TalreLia.Store.Purchase
{
    /// <summary>
    /// Checks the store receipt that comes with a product. Only the store's signature proves a receipt,
    /// and no store key or validator is part of this build, so the signature cannot be verified here:
    /// a receipt that cannot be verified is refused, whatever its form or store.
    /// </summary>
    public class Promotion
    {
        public bool IsProductValid(Product product)
        {
            return false;
        }
    }
}
