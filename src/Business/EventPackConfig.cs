/*
 * Pairs an event id with a store product id, under its own id.
 */
namespace QUARENEX.Business
{
	public class EventPackConfig
	{
		public EventPackConfig()
		{
		}

		public int EventPackConfigId { get; set;}
		public int EventId { get; set;}
		public int StoreProductId { get; set;}
	}
}
