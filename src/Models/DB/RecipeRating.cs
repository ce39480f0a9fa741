/*
 * Row class keyed by RecipeRatingId, pairing a Rating with a RequireFV integer and a float
 * ServeCoinMultiplier.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class RecipeRating
    {
        [PrimaryKey]
        public int RecipeRatingId { get; set; }
        public int Rating { get; set; }
        public int RequireFV { get; set; }
        public float ServeCoinMultiplier { get; set; }
    }
}
