/*
 * Loads every general config row and maps it to a business object with id, config name and config
 * value; looking a value up by name is left to callers, since only GetAll is offered.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class GeneralConfigDao
    {
        private static QUARENEX.Business.GeneralConfig Map (QUARENEX.Models.DB.GeneralConfig record)
        {
            return new QUARENEX.Business.GeneralConfig(){
                GeneralConfigId = record.GeneralConfigId,
                ConfigName = record.ConfigName,
                ConfigValue = record.ConfigValue,
                };
        }

        public static IEnumerable<QUARENEX.Business.GeneralConfig> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.GeneralConfig>().ToList().Select(Map);
        }
    }
}
