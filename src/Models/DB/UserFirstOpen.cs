/*
 * Row class keyed by the StatsType string with one Opened flag per type.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserFirstOpen
    {
        [PrimaryKey]
        public string StatsType { get; set; }
        public bool Opened { get; set; }
    }
}
