/*
 * Row class keyed by TagGroup, listing three TagId columns per group.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class TagGroupConfig
    {
        [PrimaryKey]
        public int TagGroup { get; set; }
        public int TagId1 { get; set; }
        public int TagId2 { get; set; }
        public int TagId3 { get; set; }
    }
}
