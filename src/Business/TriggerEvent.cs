/*
 * Trigger event row with a diner level range, an Npc or Pet type, an NpcId, an input type and
 * amount, and a reward trigger count. The two constant classes list the type and input strings.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 

namespace QUARENEX.Business
{
	public class TriggerEvent
	{
		public TriggerEvent()
		{
		}

		public int TriggerEventId { get; set;}
		public int StartDinerLevel { get; set;}
		public int EndDinerLevel { get; set;}
		public string TriggerEventType { get; set;}
		public int NpcId { get; set;}
		public string InputType { get; set;}
		public int InputAmount { get; set;}
		public int RewardTriggerCount { get; set;}
	}

	public class TriggerEventType
	{
		public const string Npc = "Npc";
		public const string Pet = "Pet";
	}

	public class TriggerEventInputType
	{
		public const string Video = "Video";
		public const string Coin = "Coin";
		public const string Gem = "Gem";
		public const string Cash = "Cash";
		public const string Ingredient = "Ingredient";
	}
}
