/*
 * Row class keyed by Slot, one row per slot, holding EventChallengeRecipeId, RecipeId, TagId and
 * ToolType with Shiny and Completed flags.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserEventChallengeRecipe
    {
        [PrimaryKey]
        public int Slot { get; set; }
        public int EventChallengeRecipeId { get; set; }
        public int RecipeId { get; set; }
        public int TagId { get; set; }
        public string ToolType { get; set; }
        public bool Shiny { get; set; }
        public bool Completed { get; set; }
    }
}
