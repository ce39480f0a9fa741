/*
 * Row class keyed by EventId with one integer FestivalType column.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class ServerEvent
    {
        [PrimaryKey]
        public int EventId { get; set; }
        public int FestivalType { get; set; }
    }
}
