/*
 * Persists the chef challenge recipes held per slot: GetAll converts every stored row to a
 * business object, and Create and Save hand a freshly mapped row to the connection's Insert and
 * Update. Both mappers carry the same seven fields, from slot and recipe id through the served
 * step and hint timer.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserChefChallengeRecipeDao
    {
        private static QUARENEX.Business.UserChefChallengeRecipe Map (QUARENEX.Models.DB.UserChefChallengeRecipe record)
        {
            return new QUARENEX.Business.UserChefChallengeRecipe(){
                Slot = record.Slot,
                RecipeId = record.RecipeId,
                Shiny = record.Shiny,
                Completed = record.Completed,
                Served = record.Served,
                ServedStep = record.ServedStep,
                ShowHintRemainTime = record.ShowHintRemainTime,
                };
        }

        /// <summary>
        /// This class copies ShowHintRemainTime unchanged and never updates it itself.
        /// </summary>
        private static QUARENEX.Models.DB.UserChefChallengeRecipe MapToRecord (QUARENEX.Business.UserChefChallengeRecipe item)
        {
            return new QUARENEX.Models.DB.UserChefChallengeRecipe(){
                Slot = item.Slot,
                RecipeId = item.RecipeId,
                Shiny = item.Shiny,
                Completed = item.Completed,
                Served = item.Served,
                ServedStep = item.ServedStep,
                ShowHintRemainTime = item.ShowHintRemainTime,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserChefChallengeRecipe> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserChefChallengeRecipe>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserChefChallengeRecipe item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        /// <summary>
        /// Save passes a row with every mapped field set from the item's current values, not only
        /// the ones that changed.
        /// </summary>
        public static void Save(QUARENEX.Business.UserChefChallengeRecipe item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
