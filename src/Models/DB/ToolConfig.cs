/*
 * Row class keyed by ToolConfigId mapping a ToolType and IngredientRarity pair to a DishCount.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class ToolConfig
    {
        [PrimaryKey]
        public int ToolConfigId { get; set; }
        public string ToolType { get; set; }
        public int IngredientRarity { get; set; }
        public int DishCount { get; set; }
    }
}
