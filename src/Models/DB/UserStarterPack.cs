/*
 * UserStarterPackId is assigned by SQLite on insert, so several rows may reference the same
 * StarterPackConfigId, each with ActionType, ActionRemainTime and Purchased.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserStarterPack
    {
        [PrimaryKey, AutoIncrement]
        public int UserStarterPackId { get; set; }
        public int StarterPackConfigId { get; set; }
        public string ActionType { get; set; }
        public int ActionRemainTime { get; set; }
        public bool Purchased { get; set; }
    }
}
