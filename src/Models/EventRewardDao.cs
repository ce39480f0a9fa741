/*
 * Returns every event reward row as a business object with its id, festival type, required event
 * points and reward group, read through the shared static connection.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class EventRewardDao
    {
        /// <summary>
        /// A field added to the row type does not reach callers until it is also copied here.
        /// </summary>
        private static QUARENEX.Business.EventReward Map (QUARENEX.Models.DB.EventReward record)
        {
            return new QUARENEX.Business.EventReward(){
                EventRewardId = record.EventRewardId,
                FestivalType = record.FestivalType,
                RequireEventPoint = record.RequireEventPoint,
                RewardGroup = record.RewardGroup,
                };
        }

        public static IEnumerable<QUARENEX.Business.EventReward> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.EventReward>().ToList().Select(Map);
        }
    }
}
