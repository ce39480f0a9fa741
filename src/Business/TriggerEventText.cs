/*
 * Localized trigger event text row keyed by TriggerEventId and TriggerEventTextType, with one
 * string per language suffix.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 

namespace QUARENEX.Business
{
	public class TriggerEventText
	{
		public TriggerEventText()
		{
		}

		public int TriggerEventTextId { get; set;}
		public int TriggerEventId { get; set;}
		/// <summary>
		/// TriggerEventTextType values combine a scene type with Bubble or Description. Intro also
		/// has Yes and No texts, and TitleText stands alone.
		/// </summary>
		public string TriggerEventTextType { get; set;}
		public string TextEN { get; set;}
		public string TextZHTW { get; set;}
		public string TextZHCN { get; set;}
		public string TextJP { get; set;}
		public string TextKR { get; set;}
		public string TextFR { get; set;}
		public string TextTH { get; set;}
	}

	/// <summary>
	/// These are const strings, inlined into callers at compile time.
	/// </summary>
	public class TriggerEventTextType
	{
		/// <summary>
		/// TitleText has no scene prefix.
		/// </summary>
		public const string TitleText = "TitleText";
		public const string IntroBubbleText = "IntroBubbleText";
		public const string IntroDescriptionText = "IntroDescriptionText";
		public const string IntroYesText = "IntroYesText";
		public const string IntroNoText = "IntroNoText";
		/// <summary>
		/// Every TriggerEventSceneType value has exactly one BubbleText and one DescriptionText
		/// constant here.
		/// </summary>
		public const string TransitionYesBubbleText = "TransitionYesBubbleText";
		public const string TransitionYesDescriptionText = "TransitionYesDescriptionText";
		public const string TransitionNoBubbleText = "TransitionNoBubbleText";
		public const string TransitionNoDescriptionText = "TransitionNoDescriptionText";
		public const string ResultYes1BubbleText = "ResultYes1BubbleText";
		public const string ResultYes1DescriptionText = "ResultYes1DescriptionText";
		public const string ResultYes2BubbleText = "ResultYes2BubbleText";
		public const string ResultYes2DescriptionText = "ResultYes2DescriptionText";
		public const string ResultYesRewardBubbleText = "ResultYesRewardBubbleText";
		public const string ResultYesRewardDescriptionText = "ResultYesRewardDescriptionText";
		public const string ResultNoBubbleText = "ResultNoBubbleText";
		public const string ResultNoDescriptionText = "ResultNoDescriptionText";
	}
}
