/*
 * Nine string constants naming first-open statistics. Every value starts with "firstopen_", so
 * each one qualifies for a UserFirstOpen row, and a new constant only qualifies if its value keeps
 * that part.
 */
namespace QUARENEX.Business
{
	/// <summary>
	/// Every field holding "firstopen" gets a UserFirstOpen row (UserService.InitUserFirstOpen).
	/// </summary>
	public class StatsType
	{
		public const string FirstOpenShopGacha = "firstopen_shopgacha";
		public const string FirstOpenOptionStore = "firstopen_option_store";
		public const string FirstOpenOptionRecipe = "firstopen_option_recipe";
		public const string FirstOpenOptionProfile = "firstopen_option_profile";
		public const string FirstOpenOptionIngredient = "firstopen_option_ingredient";
		public const string FirstOpenOptionTool = "firstopen_option_tool";
		public const string FirstOpenOptionMailbox = "firstopen_option_mailbox";
		public const string FirstOpenOptionSetting = "firstopen_option_setting";
		public const string FirstOpenOptionWhatsNew = "firstopen_option_whatsnew";
	}
}
