/*
 * Row class keyed by EventRecipePoolId; EventId and RecipeId are plain columns, so the schema lets
 * pairs repeat.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class EventRecipePool
    {
        [PrimaryKey]
        public int EventRecipePoolId { get; set; }
        public int EventId { get; set; }
        public int RecipeId { get; set; }
        public int UnlockDinerLevel { get; set; }
    }
}
