/*
 * Holds the player's save row as settable properties. Nine of them have setters that return early
 * when the new value equals the old one; otherwise they store it and raise PropertyChanged with
 * the property's name. The other saved properties, such as DinerLevel, UserCoin or the Show flags,
 * raise nothing when set. The references at the end are attached rows kept beside the stored
 * columns.
 */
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
		/// <summary>
		/// Plain property: changing the diner level raises no PropertyChanged, unlike
		/// InventoryLevel below.
		/// </summary>
		public int DinerLevel { get; set;}
		private int _InventoryLevel;
		public int InventoryLevel
		{
			get { return _InventoryLevel; }
			// Setting 3 when the value is already 3 raises nothing; 3 then 4 raises once with
			// "InventoryLevel". The string is the name listeners receive, so it must match the
			// property's name.
			set { if (_InventoryLevel == value) return; _InventoryLevel = value; this.RaisePropertyChanged("InventoryLevel", PropertyChanged); }
		}
		/// <summary>
		/// The currencies are plain properties, so setting them notifies no listener.
		/// </summary>
		public int UserCoin { get; set;}
		public int UserGem { get; set;}
		public int UserCash { get; set;}
		public int UserMagicPowder { get; set;}
		public int UserEventPoint { get; set;}
		public int ServerEventId { get; set;}
		public int EventPackEventId { get; set;}
		private int _EventPackRemainTime;
		public int EventPackRemainTime
		{
			get { return _EventPackRemainTime; }
			// Every distinct value set raises the event, so a countdown set to 60 and then 59
			// notifies twice.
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
			// Setting true on a flag that is already true raises nothing; each real flip raises
			// once.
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
		/// <summary>
		/// Unlike the Has* flags above, this bool raises no PropertyChanged.
		/// </summary>
		public bool HasCompletedEventQuest { get; set;}
		private int _ShopBuyRefreshRemainTime;
		public int ShopBuyRefreshRemainTime
		{
			get { return _ShopBuyRefreshRemainTime; }
			set { if (_ShopBuyRefreshRemainTime == value) return; _ShopBuyRefreshRemainTime = value; this.RaisePropertyChanged("ShopBuyRefreshRemainTime", PropertyChanged); }
		}
		/// <summary>
		/// Plain flag with no change event, like the Show flags below.
		/// </summary>
		public bool ShowShopRefreshed { get; set;}
		private int _VideoRetryRecoverTime;
		public int VideoRetryRecoverTime
		{
			get { return _VideoRetryRecoverTime; }
			set { if (_VideoRetryRecoverTime == value) return; _VideoRetryRecoverTime = value; this.RaisePropertyChanged("VideoRetryRecoverTime", PropertyChanged); }
		}
		public int CurrentNpcId { get; set;}
		public int NpcAppearRemainTime { get; set;}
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
