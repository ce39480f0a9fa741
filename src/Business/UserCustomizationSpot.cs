namespace QUARENEX.Business
{
	/// <summary>
	/// The customization equipped on one spot; the spot is named by its CustomizationType, e.g. "PlayerHead".
	/// </summary>
	public class UserCustomizationSpot
	{
		public UserCustomizationSpot()
		{
		}

		public string CustomizationType { get; set;}
		public int CustomizationId { get; set;}
	}
}
