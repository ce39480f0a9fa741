/*
 * Row class keyed by EventTagPoolId, pairing a TagId with an UnlockDinerLevel.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class EventTagPool
    {
        [PrimaryKey]
        public int EventTagPoolId { get; set; }
        public int TagId { get; set; }
        public int UnlockDinerLevel { get; set; }
    }
}
