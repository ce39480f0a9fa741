namespace QUARENEX.Business
{
	/// <summary>
	/// UnlockType is a currency ("Coin", "Gem", "Cash"), "Event" (UnlockReferenceId = event id) or "FBInvite".
	/// </summary>
	public class Customization
	{
		public Customization()
		{
		}

		public int CustomizationId { get; set;}
		public string CustomizationType { get; set;}
		public string Icon { get; set;}
		public string BonusType { get; set;}
		public float BonusAmount { get; set;}
		public string UnlockType { get; set;}
		public int UnlockCurrencyAmount { get; set;}
		public int UnlockReferenceId { get; set;}
		public int UnlockDinerLevel { get; set;}
	}
}
