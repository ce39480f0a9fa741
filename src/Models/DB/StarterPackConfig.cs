/*
 * Row class keyed by StarterPackConfigId with StoreProductId, YesNextStarterPackConfigId and
 * NoNextStarterPackConfigId integers and an AutoPopup bool.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class StarterPackConfig
    {
        [PrimaryKey]
        public int StarterPackConfigId { get; set; }
        public int StoreProductId { get; set; }
        public int YesNextStarterPackConfigId { get; set; }
        public int NoNextStarterPackConfigId { get; set; }
        public bool AutoPopup { get; set; }
    }
}
