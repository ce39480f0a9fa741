/*
 * Row class keyed by RecipeId, carrying Icon, IngredientGroup, TagGroup, ToolType,
 * UnlockDinerLevel, ServeCoin, ShowHintTime, RequireGemStep and EventId.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class Recipe
    {
        [PrimaryKey]
        public int RecipeId { get; set; }
        public string Icon { get; set; }
        /// <summary>
        /// TagGroupConfig uses a column of the same name as its key, but no foreign key is declared
        /// between them.
        /// </summary>
        public int IngredientGroup { get; set; }
        public int TagGroup { get; set; }
        public string ToolType { get; set; }
        public int UnlockDinerLevel { get; set; }
        public int ServeCoin { get; set; }
        public int ShowHintTime { get; set; }
        public int RequireGemStep { get; set; }
        public int EventId { get; set; }
    }
}
