/*
 * Keeps the player's ingredient stock: GetAll maps every row to a business object with ingredient
 * id, quantity and discovered flag, and Create and Save push a row rebuilt from an item back
 * through the shared connection.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserIngredientDao
    {
        private static QUARENEX.Business.UserIngredient Map (QUARENEX.Models.DB.UserIngredient record)
        {
            return new QUARENEX.Business.UserIngredient(){
                IngredientId = record.IngredientId,
                Quantity = record.Quantity,
                IsDiscovered = record.IsDiscovered,
                };
        }

        /// <summary>
        /// Quantity is copied as given; this class applies no bounds, so any limit comes from
        /// callers.
        /// </summary>
        private static QUARENEX.Models.DB.UserIngredient MapToRecord (QUARENEX.Business.UserIngredient item)
        {
            return new QUARENEX.Models.DB.UserIngredient(){
                IngredientId = item.IngredientId,
                Quantity = item.Quantity,
                IsDiscovered = item.IsDiscovered,
                };
        }

        public static IEnumerable<QUARENEX.Business.UserIngredient> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserIngredient>().ToList().Select(Map);
        }

        public static void Create(QUARENEX.Business.UserIngredient item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        /// <summary>
        /// Save writes the quantity the item holds at call time, not a difference from the stored
        /// value.
        /// </summary>
        public static void Save(QUARENEX.Business.UserIngredient item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
