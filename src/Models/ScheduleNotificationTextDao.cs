/*
 * Reads every ScheduleNotificationText row and returns a business object per row that holds the
 * ScheduleNotificationType and seven per-language text columns.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class ScheduleNotificationTextDao
    {
        /// <summary>
        /// Field names match between the record and the business type, and each assignment is a
        /// plain copy with no conversion or fallback between languages, so an empty language column
        /// stays empty.
        /// </summary>
        private static QUARENEX.Business.ScheduleNotificationText Map (QUARENEX.Models.DB.ScheduleNotificationText record)
        {
            return new QUARENEX.Business.ScheduleNotificationText(){
                                                   ScheduleNotificationTextId = record.ScheduleNotificationTextId,
                                                   ScheduleNotificationType = record.ScheduleNotificationType,
                                                   TextEN = record.TextEN,
                                                   TextZHTW = record.TextZHTW,
                                                   TextZHCN = record.TextZHCN,
                                                   TextJP = record.TextJP,
                                                   TextKR = record.TextKR,
                                                   TextFR = record.TextFR,
                                                   TextTH = record.TextTH,
                                                   };
        }

        /// <summary>
        /// ToList finishes reading the rows before any mapping takes place.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.ScheduleNotificationText> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.ScheduleNotificationText>()
                .ToList()
                .Select(Map);
        }
    }
}
