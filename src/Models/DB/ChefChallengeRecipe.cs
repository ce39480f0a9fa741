/*
 * Row class for ChefChallengeRecipe, keyed by ChefChallengeRecipeId; ChefChallengeRecipeDao maps
 * its six columns into QUARENEX.Business.ChefChallengeRecipe.
 */
using SQLite;

namespace QUARENEX.Models.DB
{
    public class ChefChallengeRecipe
    {
        [PrimaryKey]
        public int ChefChallengeRecipeId { get; set; }
        public int DinerLevel { get; set; }
        public int Slot { get; set; }
        public string ChefChallengeType { get; set; }
        public string ToolType { get; set; }
        public int ReferenceId { get; set; }
    }
}
