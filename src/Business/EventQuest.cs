/*
 * An event quest row: festival type plus its UnlockDinerLevel threshold.
 */
namespace QUARENEX.Business
{
	public class EventQuest
	{
		public EventQuest()
		{
		}

		public int EventQuestId { get; set;}
		public int FestivalType { get; set;}
		public int UnlockDinerLevel { get; set;}
	}
}
