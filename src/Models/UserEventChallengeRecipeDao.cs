/*
 * Persists event challenge recipe slots, each naming an event challenge recipe id, recipe id, tag
 * id, tool type and shiny and completed flags. GetAll maps every row to a business object, while
 * Create and Save pass a newly mapped row to Insert or Update. The two mappers list the same seven
 * fields, so they change together.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserEventChallengeRecipeDao
    {
        private static QUARENEX.Business.UserEventChallengeRecipe Map (QUARENEX.Models.DB.UserEventChallengeRecipe record)
        {
            return new QUARENEX.Business.UserEventChallengeRecipe(){
                Slot = record.Slot,
                EventChallengeRecipeId = record.EventChallengeRecipeId,
                RecipeId = record.RecipeId,
                TagId = record.TagId,
                ToolType = record.ToolType,
                Shiny = record.Shiny,
                Completed = record.Completed,
                };
        }

        private static QUARENEX.Models.DB.UserEventChallengeRecipe MapToRecord (QUARENEX.Business.UserEventChallengeRecipe item)
        {
            return new QUARENEX.Models.DB.UserEventChallengeRecipe(){
                Slot = item.Slot,
                EventChallengeRecipeId = item.EventChallengeRecipeId,
                RecipeId = item.RecipeId,
                TagId = item.TagId,
                ToolType = item.ToolType,
                Shiny = item.Shiny,
                Completed = item.Completed,
                };
        }

        /// <summary>
        /// Each call rereads the table, and the objects it yields are rebuilt by Map on every
        /// enumeration.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.UserEventChallengeRecipe> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserEventChallengeRecipe>().ToList().Select(Map);
        }

        /// <summary>
        /// No field is copied back onto the item after the insert, unlike UserDataDao.Create.
        /// </summary>
        public static void Create(QUARENEX.Business.UserEventChallengeRecipe item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        public static void Save(QUARENEX.Business.UserEventChallengeRecipe item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
