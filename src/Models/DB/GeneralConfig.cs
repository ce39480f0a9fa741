/*
 * Named float settings keyed by GeneralConfigId, so nothing in the schema keeps ConfigName unique.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class GeneralConfig
    {
        [PrimaryKey]
        public int GeneralConfigId { get; set; }
        public string ConfigName { get; set; }
        public float ConfigValue { get; set; }
    }
}
