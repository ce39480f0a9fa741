using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class BoosterDao
    {
        private static QUARENEX.Business.Booster Map (QUARENEX.Models.DB.Booster record)
        {
            return new QUARENEX.Business.Booster(){
                BoosterId = record.BoosterId,
                RewardGroup = record.RewardGroup,
                };
        }

        public static IEnumerable<QUARENEX.Business.Booster> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.Booster>().ToList().Select(Map);
        }
    }
}
