/*
 * Reads all RecipeText rows and maps each into a business RecipeText that keeps the RecipeId link,
 * the RecipeTextType and seven per-language text columns, one copy per row.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class RecipeTextDao
    {
        /// <summary>
        /// Each language column is copied as its own property, so a language added to the record
        /// and business classes is carried over only once it is also assigned here.
        /// </summary>
        private static QUARENEX.Business.RecipeText Map (QUARENEX.Models.DB.RecipeText record)
        {
            return new QUARENEX.Business.RecipeText(){
                                                   RecipeTextId = record.RecipeTextId,
                                                   RecipeId = record.RecipeId,
                                                   RecipeTextType = record.RecipeTextType,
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
        /// Every call queries the table again; nothing is cached here.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.RecipeText> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.RecipeText>()
                .ToList()
                .Select(Map);
        }
    }
}
