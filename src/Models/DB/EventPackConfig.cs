/*
 * Row class keyed by EventPackConfigId that pairs an EventId with a StoreProductId.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class EventPackConfig
    {
        [PrimaryKey]
        public int EventPackConfigId { get; set; }
        public int EventId { get; set; }
        public int StoreProductId { get; set; }
    }
}
