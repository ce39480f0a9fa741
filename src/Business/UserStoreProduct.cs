/*
 * How many times one store product was bought. PurchaseCount raises PropertyChanged only when the
 * count differs, so setting the same count again notifies no listener.
 */
using System.ComponentModel;

namespace QUARENEX.Business
{
	public class UserStoreProduct : INotifyPropertyChanged
	{
		public UserStoreProduct()
		{
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public int StoreProductId { get; set;}
		private int _PurchaseCount;
		public int PurchaseCount
		{
			get { return _PurchaseCount; }
			set { if (_PurchaseCount == value) return; _PurchaseCount = value; this.RaisePropertyChanged("PurchaseCount", PropertyChanged); }
		}
	}
}
