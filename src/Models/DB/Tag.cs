/*
 * Row class keyed by TagId with a TagType string and an Icon.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class Tag
    {
        [PrimaryKey]
        public int TagId { get; set; }
        public string TagType { get; set; }
        public string Icon { get; set; }
    }
}
