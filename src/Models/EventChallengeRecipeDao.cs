/*
 * GetAll fetches every EventChallengeRecipe row and Map copies its six columns into a
 * QUARENEX.Business.EventChallengeRecipe; nothing is filtered by EventQuestId or Slot here.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class EventChallengeRecipeDao
    {
        /// <summary>
        /// The object initializer needs a settable property on the business type for each of the
        /// six columns, including Rating.
        /// </summary>
        private static QUARENEX.Business.EventChallengeRecipe Map (QUARENEX.Models.DB.EventChallengeRecipe record)
        {
            return new QUARENEX.Business.EventChallengeRecipe(){
                EventChallengeRecipeId = record.EventChallengeRecipeId,
                EventQuestId = record.EventQuestId,
                Slot = record.Slot,
                ChefChallengeType = record.ChefChallengeType,
                ToolType = record.ToolType,
                Rating = record.Rating,
                };
        }

        public static IEnumerable<QUARENEX.Business.EventChallengeRecipe> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.EventChallengeRecipe>().ToList().Select(Map);
        }
    }
}
