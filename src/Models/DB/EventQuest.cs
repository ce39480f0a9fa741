/*
 * Row class keyed by EventQuestId, holding an integer FestivalType and an UnlockDinerLevel.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class EventQuest
    {
        [PrimaryKey]
        public int EventQuestId { get; set; }
        public int FestivalType { get; set; }
        public int UnlockDinerLevel { get; set; }
    }
}
