/*
 * A pool entry pairing a tag id with its UnlockDinerLevel.
 */
namespace QUARENEX.Business
{
	public class EventTagPool
	{
		public EventTagPool()
		{
		}

		public int EventTagPoolId { get; set;}
		public int TagId { get; set;}
		public int UnlockDinerLevel { get; set;}
	}
}
