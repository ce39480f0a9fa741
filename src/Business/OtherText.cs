/*
 * Holds one localized text row: OtherTextType picks the kind of text, ReferenceId is an int key
 * with no link enforced here, and each Text property carries the string for one language suffix.
 * OtherTextType collects the kind strings as constants. Every property is set on its own, so a row
 * can lack some languages, and an unset string stays null.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class OtherText
	{
		public OtherText()
		{
		}

		public int OtherTextId { get; set;}
		public string OtherTextType { get; set;}
		/// <summary>
		/// The same ReferenceId may recur under different OtherTextType values, since nothing here
		/// makes the pair or either field unique.
		/// </summary>
		public int ReferenceId { get; set;}
		public string TextEN { get; set;}
		public string TextZHTW { get; set;}
		public string TextZHCN { get; set;}
		public string TextJP { get; set;}
		public string TextKR { get; set;}
		public string TextFR { get; set;}
		public string TextTH { get; set;}
	}

	/// <summary>
	/// These are const strings, so their values are copied into every caller at compile time, and
	/// changing one needs a rebuild of each assembly that reads it.
	/// </summary>
	public class OtherTextType
	{
		public const string ChefTitle = "ChefTitle";
		public const string ChefChallengeTitle = "ChefChallengeTitle";
		public const string ChefChallengeIntroBubble = "ChefChallengeIntroBubble";
		public const string ChefChallengeDescriptionText = "ChefChallengeDescriptionText";
		public const string ChefChallengeFinishText = "ChefChallengeFinishText";
		/// <summary>
		/// The two numbered bubble text kinds are separate strings rather than one kind with an
		/// index.
		/// </summary>
		public const string ChefChallengeBubbleText1 = "ChefChallengeBubbleText1";
		public const string ChefChallengeBubbleText2 = "ChefChallengeBubbleText2";
		public const string IngredientName = "IngredientName";
		public const string Rarity = "Rarity";
		public const string TagName = "TagName";
		public const string PlayerSkillName = "PlayerSkillName";
		public const string PlayerSkillDescription = "PlayerSkillDescription";
		public const string ToolName = "ToolName";
		public const string ToolDescription = "ToolDescription";
		public const string CustomizationName = "CustomizationName";
		public const string CustomizationDescription = "CustomizationDescription";
		public const string AchievementDescription = "AchievementDescription";
		public const string StoreProductName = "StoreProductName";
		public const string StoreProductDescription = "StoreProductDescription";
		public const string BoosterName = "BoosterName";
		public const string BoosterDescription = "BoosterDescription";
		public const string NpcName = "NpcName";
		public const string BuffName = "BuffName";
		public const string BuffDescription = "BuffDescription";
		public const string FoodQuizQuestion = "FoodQuizQuestion";
		public const string FoodQuizCorrectNone = "FoodQuizCorrectNone";
		public const string FoodQuizCorrectSome = "FoodQuizCorrectSome";
		public const string FoodQuizCorrectAll = "FoodQuizCorrectAll";
		public const string EventName = "EventName";
		public const string EventPackTitle = "EventPackTitle";
		public const string EventTitleText = "EventTitleText";
	}
}
