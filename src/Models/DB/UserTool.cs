/*
 * Row class keyed by ToolId with IsUnlocked and IsNew flags per tool.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserTool
    {
        [PrimaryKey]
        public int ToolId { get; set; }
        public bool IsUnlocked { get; set; }
        public bool IsNew { get; set; }
    }
}
