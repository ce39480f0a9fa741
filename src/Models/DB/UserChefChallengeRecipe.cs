/*
 * Row class keyed by Slot, at most one row per slot, with RecipeId, Shiny, Completed and Served
 * flags, ServedStep and ShowHintRemainTime.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserChefChallengeRecipe
    {
        [PrimaryKey]
        public int Slot { get; set; }
        public int RecipeId { get; set; }
        public bool Shiny { get; set; }
        public bool Completed { get; set; }
        public bool Served { get; set; }
        public int ServedStep { get; set; }
        public int ShowHintRemainTime { get; set; }
    }
}
