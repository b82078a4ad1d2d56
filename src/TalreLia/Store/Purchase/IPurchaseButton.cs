/*
 * Contract for a purchase button that refreshes and toggles its enabled state.
 */
namespace TalreLia.Store.Purchase
{
    public interface IPurchaseButton
    {
        void UpdateButton();
        void EnableButton(bool enable);
    }
}
