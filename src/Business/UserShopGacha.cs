/*
 * The player's energy for one shop gacha. Energy and its refresh countdown raise PropertyChanged
 * on each real change, and the ShopGacha row is attached separately.
 */
using System.ComponentModel;

namespace QUARENEX.Business
{
	public class UserShopGacha : INotifyPropertyChanged
	{
		public UserShopGacha()
		{
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public int ShopGachaId { get; set;}
		private int _Energy;
		public int Energy
		{
			get { return _Energy; }
			set { if (_Energy == value) return; _Energy = value; this.RaisePropertyChanged("Energy", PropertyChanged); }
		}
		/// <summary>
		/// Plain property: listeners that follow Energy are not told when the cap changes.
		/// </summary>
		public int MaxEnergy { get; set;}
		private int _EnergyRefreshRemainTime;
		public int EnergyRefreshRemainTime
		{
			get { return _EnergyRefreshRemainTime; }
			set { if (_EnergyRefreshRemainTime == value) return; _EnergyRefreshRemainTime = value; this.RaisePropertyChanged("EnergyRefreshRemainTime", PropertyChanged); }
		}

		// not saved: filled by UserService, no UI event
		public ShopGacha ShopGacha { get; set;}
	}
}
