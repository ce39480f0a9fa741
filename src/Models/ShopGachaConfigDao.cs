/*
 * Reads the ShopGachaConfig table and maps each row into a business ShopGachaConfig: a
 * ShopGachaId, a diner-level range, two ingredient slots of type, rarity and quantity, and a
 * weight.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class ShopGachaConfigDao
    {
        /// <summary>
        /// Each ingredient slot is three parallel fields with the same suffix, and Map copies them
        /// by suffix so the type, rarity and quantity of slot 1 never mix with slot 2.
        /// </summary>
        private static QUARENEX.Business.ShopGachaConfig Map (QUARENEX.Models.DB.ShopGachaConfig record)
        {
            return new QUARENEX.Business.ShopGachaConfig(){
                                                   ShopGachaConfigId = record.ShopGachaConfigId,
                                                   ShopGachaId = record.ShopGachaId,
                                                   StartDinerLevel = record.StartDinerLevel,
                                                   EndDinerLevel = record.EndDinerLevel,
                                                   IngredientType1 = record.IngredientType1,
                                                   IngredientRarity1 = record.IngredientRarity1,
                                                   IngredientQuantity1 = record.IngredientQuantity1,
                                                   IngredientType2 = record.IngredientType2,
                                                   IngredientRarity2 = record.IngredientRarity2,
                                                   IngredientQuantity2 = record.IngredientQuantity2,
                                                   Weight = record.Weight,
                                                   };
        }

        /// <summary>
        /// Materializes all rows at call time; enumerating the returned sequence again rebuilds the
        /// business objects from that same list.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.ShopGachaConfig> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.ShopGachaConfig>()
                .ToList()
                .Select(Map);
        }
    }
}
