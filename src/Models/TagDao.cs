/*
 * Loads the Tag table and maps each row to a business Tag with TagId, TagType and Icon.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class TagDao
    {
        private static QUARENEX.Business.Tag Map (QUARENEX.Models.DB.Tag record)
        {
            return new QUARENEX.Business.Tag(){
                                                   TagId = record.TagId,
                                                   TagType = record.TagType,
                                                   Icon = record.Icon,
                                                   };
        }

        /// <summary>
        /// The query runs when GetAll is called; the mapping runs later, each time the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<QUARENEX.Business.Tag> GetAll()
        {
            return Melsatra
                .Data
                .IDataAccessObjectExtensionMethods
                .Connection
                .Table<QUARENEX.Models.DB.Tag>()
                .ToList()
                .Select(Map);
        }
    }
}
