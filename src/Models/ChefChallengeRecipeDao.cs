/*
 * Turns each ChefChallengeRecipe row into a QUARENEX.Business.ChefChallengeRecipe with the same
 * six fields; GetAll is the public entry and Map does the per-row copy.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class ChefChallengeRecipeDao
    {
        private static QUARENEX.Business.ChefChallengeRecipe Map (QUARENEX.Models.DB.ChefChallengeRecipe record)
        {
            return new QUARENEX.Business.ChefChallengeRecipe(){
                ChefChallengeRecipeId = record.ChefChallengeRecipeId,
                DinerLevel = record.DinerLevel,
                Slot = record.Slot,
                ChefChallengeType = record.ChefChallengeType,
                ToolType = record.ToolType,
                ReferenceId = record.ReferenceId,
                };
        }

        public static IEnumerable<QUARENEX.Business.ChefChallengeRecipe> GetAll()
        {
            // An empty table yields an empty sequence, not null, and rows come back in query order
            // because no ordering is applied.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.ChefChallengeRecipe>().ToList().Select(Map);
        }
    }
}
