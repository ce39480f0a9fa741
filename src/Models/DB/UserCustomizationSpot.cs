/*
 * Row class keyed by the CustomizationType string, storing one CustomizationId per type.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserCustomizationSpot
    {
        [PrimaryKey]
        public string CustomizationType { get; set; }
        public int CustomizationId { get; set; }
    }
}
