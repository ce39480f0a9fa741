/*
 * One shop slot: which ShopBuyConfig it shows and whether it was bought.
 */
namespace QUARENEX.Business
{
	public class UserShopSlot
	{
		public UserShopSlot()
		{
		}

		public int Slot { get; set;}
		public int ShopBuyConfigId { get; set;}
		public bool IsBought { get; set;}

		// not saved: filled by UserService
		public ShopBuyConfig ShopBuyConfig { get; set;}
	}
}
