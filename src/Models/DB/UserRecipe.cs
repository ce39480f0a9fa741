/*
 * Row class keyed by RecipeId with IsUnlocked, a Rating, an integer FV and a ShowHint flag.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class UserRecipe
    {
        [PrimaryKey]
        public int RecipeId { get; set; }
        public bool IsUnlocked { get; set; }
        public int Rating { get; set; }
        public int FV { get; set; }
        public bool ShowHint { get; set; }
    }
}
