/*
 * Reads all Buff rows through the Connection table query and copies BuffId, Amount, Icon and
 * BigIcon into new QUARENEX.Business.Buff objects.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class BuffDao
    {
        private static QUARENEX.Business.Buff Map (QUARENEX.Models.DB.Buff record)
        {
            return new QUARENEX.Business.Buff(){
                BuffId = record.BuffId,
                Amount = record.Amount,
                Icon = record.Icon,
                BigIcon = record.BigIcon,
                };
        }

        public static IEnumerable<QUARENEX.Business.Buff> GetAll()
        {
            // The whole table is fetched by ToList at call time; mapping waits until the caller
            // enumerates the sequence.
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.Buff>().ToList().Select(Map);
        }
    }
}
