/*
 * Reads all ingredient rows and returns business objects carrying type, rarity, icon, sort order,
 * unlock diner level and event id alongside the ingredient id.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class IngredientDao
    {
        private static QUARENEX.Business.Ingredient Map (QUARENEX.Models.DB.Ingredient record)
        {
            return new QUARENEX.Business.Ingredient(){
                IngredientId = record.IngredientId,
                IngredientType = record.IngredientType,
                Rarity = record.Rarity,
                Icon = record.Icon,
                SortOrder = record.SortOrder,
                UnlockDinerLevel = record.UnlockDinerLevel,
                EventId = record.EventId,
                };
        }

        public static IEnumerable<QUARENEX.Business.Ingredient> GetAll()
        {
            // Rows come back in whatever order the table query yields; this code applies no
            // ordering, SortOrder included.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.Ingredient>().ToList().Select(Map);
        }
    }
}
