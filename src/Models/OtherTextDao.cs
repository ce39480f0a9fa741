/*
 * Loads every other-text row with its type, reference id and seven language columns, and returns
 * them as business objects; picking a language is left to callers.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class OtherTextDao
    {
        /// <summary>
        /// Adding a language means adding a line here as well, or the new text stays on the row
        /// type and never reaches callers.
        /// </summary>
        private static QUARENEX.Business.OtherText Map (QUARENEX.Models.DB.OtherText record)
        {
            return new QUARENEX.Business.OtherText(){
                OtherTextId = record.OtherTextId,
                OtherTextType = record.OtherTextType,
                ReferenceId = record.ReferenceId,
                TextEN = record.TextEN,
                TextZHTW = record.TextZHTW,
                TextZHCN = record.TextZHCN,
                TextJP = record.TextJP,
                TextKR = record.TextKR,
                TextFR = record.TextFR,
                TextTH = record.TextTH,
                };
        }

        public static IEnumerable<QUARENEX.Business.OtherText> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.OtherText>().ToList().Select(Map);
        }
    }
}
