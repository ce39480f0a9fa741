/*
 * Tool record with type, rarity, order, unlock rules, gacha time, a tool skill type and amount,
 * and animator, icon and sound effect names. ToolType and ToolSkillType list their string values.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 

namespace QUARENEX.Business
{
	public class Tool
	{
		public Tool()
		{
		}

		public int ToolId { get; set;}
		public string ToolType { get; set;}
		public int Rarity { get; set;}
		public int Order { get; set;}
		public int UnlockDinerLevel { get; set;}
		/// <summary>
		/// Unlocking is described in two ways at once: by a diner level, and by a type with an
		/// amount and a reference id.
		/// </summary>
		public string UnlockType { get; set;}
		public int UnlockRequireAmount { get; set;}
		public int UnlockReferenceId { get; set;}
		public int GachaTime { get; set;}
		public string ToolSkillType { get; set;}
		public float ToolSkillAmount { get; set;}
		public string AnimatorName { get; set;}
		public string Icon { get; set;}
		public string SFXCook { get; set;}
		public string SFXRush { get; set;}
		public string SFXReady { get; set;}
		public string SFXCollect { get; set;}
	}

	/// <summary>
	/// The same six names appear, in another order, in the PlayerSkillId constants.
	/// </summary>
	public class ToolType
	{
		public const string Pan = "Pan";
		public const string Pot = "Pot";
		public const string Oven = "Oven";
		public const string Grill = "Grill";
		public const string Fryer = "Fryer";
		public const string Fridge = "Fridge";
	}
		
	public class ToolSkillType
	{
		public const string BonusDishCount = "BonusDishCount";
	}
}
