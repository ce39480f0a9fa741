/*
 * Row class keyed by NpcId with only an UnlockDinerLevel column.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class Npc
    {
        [PrimaryKey]
        public int NpcId { get; set; }
        public int UnlockDinerLevel { get; set; }
    }
}
