/*
 * Reads all UI text rows, each named and carrying seven language strings, and converts them to
 * business objects; there is no write path.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class UITextDao
    {
        /// <summary>
        /// Only the id, name and the seven text columns listed below reach the business object.
        /// </summary>
        private static QUARENEX.Business.UIText Map (QUARENEX.Models.DB.UIText record)
        {
            return new QUARENEX.Business.UIText(){
                UITextId = record.UITextId,
                UITextName = record.UITextName,
                TextEN = record.TextEN,
                TextZHTW = record.TextZHTW,
                TextZHCN = record.TextZHCN,
                TextJP = record.TextJP,
                TextKR = record.TextKR,
                TextFR = record.TextFR,
                TextTH = record.TextTH,
                };
        }

        public static IEnumerable<QUARENEX.Business.UIText> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.UIText>().ToList().Select(Map);
        }
    }
}
