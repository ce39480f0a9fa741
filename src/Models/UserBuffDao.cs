/*
 * Reads, inserts and updates per-user buff rows, translating between row and business objects with
 * two mappers that copy buff id, amount and remaining time in both directions.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UserBuffDao
    {
        private static QUARENEX.Business.UserBuff Map (QUARENEX.Models.DB.UserBuff record)
        {
            return new QUARENEX.Business.UserBuff(){
                BuffId = record.BuffId,
                BuffAmount = record.BuffAmount,
                RemainTime = record.RemainTime,
                };
        }

        private static QUARENEX.Models.DB.UserBuff MapToRecord (QUARENEX.Business.UserBuff item)
        {
            return new QUARENEX.Models.DB.UserBuff(){
                BuffId = item.BuffId,
                BuffAmount = item.BuffAmount,
                RemainTime = item.RemainTime,
                };
        }

        /// <summary>
        /// Each enumeration of the result maps the listed rows again, so objects edited from one
        /// pass are not the ones a second pass returns.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.UserBuff> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UserBuff>().ToList().Select(Map);
        }

        /// <summary>
        /// Nothing is copied back onto the item after the insert.
        /// </summary>
        public static void Create(QUARENEX.Business.UserBuff item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(MapToRecord(item));
        }

        public static void Save(QUARENEX.Business.UserBuff item)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Update(MapToRecord(item));
        }
    }
}
