/*
 * Loads the whole event recipe pool table and maps each row to a business object with its pool id,
 * event id, recipe id and unlock diner level.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class EventRecipePoolDao
    {
        private static QUARENEX.Business.EventRecipePool Map (QUARENEX.Models.DB.EventRecipePool record)
        {
            return new QUARENEX.Business.EventRecipePool(){
                EventRecipePoolId = record.EventRecipePoolId,
                EventId = record.EventId,
                RecipeId = record.RecipeId,
                UnlockDinerLevel = record.UnlockDinerLevel,
                };
        }

        public static IEnumerable<QUARENEX.Business.EventRecipePool> GetAll()
        {
            // Because Select is deferred over the list, enumerating the result twice yields two
            // separate sets of new objects.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.EventRecipePool>().ToList().Select(Map);
        }
    }
}
