/*
 * Row class keyed by CustomizationId with IsUnlocked and IsNew flags.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserCustomization
    {
        [PrimaryKey]
        public int CustomizationId { get; set; }
        public bool IsUnlocked { get; set; }
        public bool IsNew { get; set; }
    }
}
