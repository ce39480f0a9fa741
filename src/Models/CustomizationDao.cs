/*
 * Copies all nine columns of each Customization row, from CustomizationId to UnlockDinerLevel,
 * into a QUARENEX.Business.Customization, and GetAll returns the whole table mapped this way.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class CustomizationDao
    {
        /// <summary>
        /// A column added to the DB class must also be assigned here, or it stays at its default
        /// value in the business object.
        /// </summary>
        private static QUARENEX.Business.Customization Map (QUARENEX.Models.DB.Customization record)
        {
            return new QUARENEX.Business.Customization(){
                CustomizationId = record.CustomizationId,
                CustomizationType = record.CustomizationType,
                Icon = record.Icon,
                BonusType = record.BonusType,
                BonusAmount = record.BonusAmount,
                UnlockType = record.UnlockType,
                UnlockCurrencyAmount = record.UnlockCurrencyAmount,
                UnlockReferenceId = record.UnlockReferenceId,
                UnlockDinerLevel = record.UnlockDinerLevel,
                };
        }

        public static IEnumerable<QUARENEX.Business.Customization> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.Customization>().ToList().Select(Map);
        }
    }
}
