/*
 * Loads every ShopGacha row and turns each into a business ShopGacha with GameMode, step and retry
 * settings, refill values, event fields and UnlockByToolType.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class ShopGachaDao
    {
        /// <summary>
        /// Eleven properties are assigned; a property added to the business class but not listed
        /// here is left at the value its constructor gives it.
        /// </summary>
        private static QUARENEX.Business.ShopGacha Map (QUARENEX.Models.DB.ShopGacha record)
        {
            return new QUARENEX.Business.ShopGacha(){
                                                   ShopGachaId = record.ShopGachaId,
                                                   GameMode = record.GameMode,
                                                   Step = record.Step,
                                                   RetryStep = record.RetryStep,
                                                   RetryCurrencyType = record.RetryCurrencyType,
                                                   RetryCurrencyAmount = record.RetryCurrencyAmount,
                                                   RefillEnergyTime = record.RefillEnergyTime,
                                                   RefillGem = record.RefillGem,
                                                   EventId = record.EventId,
                                                   EventGachaEnergy = record.EventGachaEnergy,
                                                   UnlockByToolType = record.UnlockByToolType,
                                                   };
        }

        /// <summary>
        /// Every row is returned regardless of EventId or GameMode, so filtering on either is left
        /// to whatever consumes the result.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.ShopGacha> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.ShopGacha>()
                .ToList()
                .Select(Map);
        }
    }
}
