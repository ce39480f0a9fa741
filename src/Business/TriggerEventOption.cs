/*
 * Answer option for a trigger event, with a weight, an option type string, and an output type,
 * reference id, rating, amount and icon.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 

namespace QUARENEX.Business
{
	public class TriggerEventOption
	{
		public TriggerEventOption()
		{
		}

		public int TriggerEventOptionId { get; set;}
		public int TriggerEventId { get; set;}
		public float Weight { get; set;}
		public string OptionType { get; set;}
		public string OutputType { get; set;}
		public int OutputReferenceId { get; set;}
		public int OutputRating { get; set;}
		public float OutputAmount { get; set;}
		public string Icon { get; set;}		
	}

	/// <summary>
	/// Yes1, Yes2 and YesReward match by name the ResultYes1, ResultYes2 and ResultYesReward scene
	/// and text types.
	/// </summary>
	public class TriggerEventOptionType
	{
		public const string Yes1 = "Yes1";
		public const string Yes2 = "Yes2";
		public const string YesReward = "YesReward";
		public const string No = "No";
	}
}
