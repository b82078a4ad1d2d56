// Waits out of the build for the store's Product (TalreLia.Store.Purchase).
using TalreLia.Store.Purchase;

namespace TalreLia.Analytics
{
	public partial class AdjustObject
	{
		/// <summary>
		/// The transaction id is passed with the purchase so that the same transaction can be
		/// recognized if reported again.
		/// </summary>
		public void SendPuchaseEvent(Product product, string transactionId)
		{
		}
	}
}
