using System.ComponentModel;

namespace QUARENEX.Business
{
	/// <summary>
	/// The player's single save row: name, levels, currencies, timers (seconds left) and flags.
	/// </summary>
	public class UserData : INotifyPropertyChanged
	{
		public UserData()
		{
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public int UserId { get; set;}
		public string Name { get; set;}
		public string Gender { get; set;}
		private int _DinerLevel;
		public int DinerLevel
		{
			get { return _DinerLevel; }
			set { if (_DinerLevel == value) return; _DinerLevel = value; this.RaisePropertyChanged("DinerLevel", PropertyChanged); }
		}
		private int _InventoryLevel;
		public int InventoryLevel
		{
			get { return _InventoryLevel; }
			set { if (_InventoryLevel == value) return; _InventoryLevel = value; this.RaisePropertyChanged("InventoryLevel", PropertyChanged); }
		}
		private int _UserCoin;
		public int UserCoin
		{
			get { return _UserCoin; }
			set { if (_UserCoin == value) return; _UserCoin = value; this.RaisePropertyChanged("UserCoin", PropertyChanged); }
		}
		private int _UserGem;
		public int UserGem
		{
			get { return _UserGem; }
			set { if (_UserGem == value) return; _UserGem = value; this.RaisePropertyChanged("UserGem", PropertyChanged); }
		}
		private int _UserCash;
		public int UserCash
		{
			get { return _UserCash; }
			set { if (_UserCash == value) return; _UserCash = value; this.RaisePropertyChanged("UserCash", PropertyChanged); }
		}
		private int _UserMagicPowder;
		public int UserMagicPowder
		{
			get { return _UserMagicPowder; }
			set { if (_UserMagicPowder == value) return; _UserMagicPowder = value; this.RaisePropertyChanged("UserMagicPowder", PropertyChanged); }
		}
		private int _UserEventPoint;
		public int UserEventPoint
		{
			get { return _UserEventPoint; }
			set { if (_UserEventPoint == value) return; _UserEventPoint = value; this.RaisePropertyChanged("UserEventPoint", PropertyChanged); }
		}
		public int ServerEventId { get; set;}
		public int EventPackEventId { get; set;}
		private int _EventPackRemainTime;
		public int EventPackRemainTime
		{
			get { return _EventPackRemainTime; }
			set { if (_EventPackRemainTime == value) return; _EventPackRemainTime = value; this.RaisePropertyChanged("EventPackRemainTime", PropertyChanged); }
		}
		public int DailyBonusLastCollectDay { get; set;}
		private int _DailyBonusCooldownTime;
		public int DailyBonusCooldownTime
		{
			get { return _DailyBonusCooldownTime; }
			set { if (_DailyBonusCooldownTime == value) return; _DailyBonusCooldownTime = value; this.RaisePropertyChanged("DailyBonusCooldownTime", PropertyChanged); }
		}
		private bool _HasDailyBonus;
		public bool HasDailyBonus
		{
			get { return _HasDailyBonus; }
			set { if (_HasDailyBonus == value) return; _HasDailyBonus = value; this.RaisePropertyChanged("HasDailyBonus", PropertyChanged); }
		}
		private bool _HasFBReward;
		public bool HasFBReward
		{
			get { return _HasFBReward; }
			set { if (_HasFBReward == value) return; _HasFBReward = value; this.RaisePropertyChanged("HasFBReward", PropertyChanged); }
		}
		private bool _HasServerMail;
		public bool HasServerMail
		{
			get { return _HasServerMail; }
			set { if (_HasServerMail == value) return; _HasServerMail = value; this.RaisePropertyChanged("HasServerMail", PropertyChanged); }
		}
		private bool _HasUserRefund;
		public bool HasUserRefund
		{
			get { return _HasUserRefund; }
			set { if (_HasUserRefund == value) return; _HasUserRefund = value; this.RaisePropertyChanged("HasUserRefund", PropertyChanged); }
		}
		private bool _HasCompletedEventQuest;
		public bool HasCompletedEventQuest
		{
			get { return _HasCompletedEventQuest; }
			set { if (_HasCompletedEventQuest == value) return; _HasCompletedEventQuest = value; this.RaisePropertyChanged("HasCompletedEventQuest", PropertyChanged); }
		}
		private int _ShopBuyRefreshRemainTime;
		public int ShopBuyRefreshRemainTime
		{
			get { return _ShopBuyRefreshRemainTime; }
			set { if (_ShopBuyRefreshRemainTime == value) return; _ShopBuyRefreshRemainTime = value; this.RaisePropertyChanged("ShopBuyRefreshRemainTime", PropertyChanged); }
		}
		private bool _ShowShopRefreshed;
		public bool ShowShopRefreshed
		{
			get { return _ShowShopRefreshed; }
			set { if (_ShowShopRefreshed == value) return; _ShowShopRefreshed = value; this.RaisePropertyChanged("ShowShopRefreshed", PropertyChanged); }
		}
		private int _VideoRetryRecoverTime;
		public int VideoRetryRecoverTime
		{
			get { return _VideoRetryRecoverTime; }
			set { if (_VideoRetryRecoverTime == value) return; _VideoRetryRecoverTime = value; this.RaisePropertyChanged("VideoRetryRecoverTime", PropertyChanged); }
		}
		public int CurrentNpcId { get; set;}
		private int _NpcAppearRemainTime;
		public int NpcAppearRemainTime
		{
			get { return _NpcAppearRemainTime; }
			set { if (_NpcAppearRemainTime == value) return; _NpcAppearRemainTime = value; this.RaisePropertyChanged("NpcAppearRemainTime", PropertyChanged); }
		}
		public bool ShowDinerLevelUp { get; set;}
		public bool ShowRateUsPanel { get; set;}

		// not saved: filled by UserService, no UI event
		public DinerLevel CurrentDinerLevel { get; set;}
		public DinerLevel NextDinerLevel { get; set;}
		public InventoryLevel CurrentInventoryLevel { get; set;}
		public InventoryLevel NextInventoryLevel { get; set;}
		public Npc CurrentNpc { get; set;}
		public EventReward NextEventReward { get; set;}
	}
}
