namespace QUARENEX.Business
{
	/// <summary>
	/// ActionType is "Active" (StoreProduct on offer for ActionRemainTime seconds) or "Cooldown".
	/// </summary>
	public class UserStarterPack
	{
		public UserStarterPack()
		{
		}

		public int UserStarterPackId { get; set;}
		public int StarterPackConfigId { get; set;}
		public string ActionType { get; set;}
		public int ActionRemainTime { get; set;}
		public bool Purchased { get; set;}

		// not saved: filled by UserService
		public StoreProduct StoreProduct { get; set;}
	}
}
