/*
 * Reads all trigger event text rows, each tied to a trigger event id and a text type, and returns
 * business objects holding the seven language strings.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class TriggerEventTextDao
    {
        /// <summary>
        /// The language properties are copied one by one, so a language property present on only
        /// one of the two types is simply not transferred.
        /// </summary>
        private static QUARENEX.Business.TriggerEventText Map (QUARENEX.Models.DB.TriggerEventText record)
        {
            return new QUARENEX.Business.TriggerEventText(){
                TriggerEventTextId = record.TriggerEventTextId,
                TriggerEventId = record.TriggerEventId,
                TriggerEventTextType = record.TriggerEventTextType,
                TextEN = record.TextEN,
                TextZHTW = record.TextZHTW,
                TextZHCN = record.TextZHCN,
                TextJP = record.TextJP,
                TextKR = record.TextKR,
                TextFR = record.TextFR,
                TextTH = record.TextTH,
                };
        }

        public static IEnumerable<QUARENEX.Business.TriggerEventText> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.TriggerEventText>().ToList().Select(Map);
        }
    }
}
