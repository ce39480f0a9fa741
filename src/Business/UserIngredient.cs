/*
 * The player's count of one ingredient. Quantity raises PropertyChanged only when the value
 * actually changes. IsDiscovered is plain, and the Ingredient reference is filled in separately.
 */
using System.ComponentModel;

namespace QUARENEX.Business
{
	public class UserIngredient : INotifyPropertyChanged
	{
		public UserIngredient()
		{
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public int IngredientId { get; set;}
		private int _Quantity;
		public int Quantity
		{
			get { return _Quantity; }
			set { if (_Quantity == value) return; _Quantity = value; this.RaisePropertyChanged("Quantity", PropertyChanged); }
		}
		public bool IsDiscovered { get; set;}

		// not saved: filled by UserService, no UI event
		public Ingredient Ingredient { get; set;}
	}
}
