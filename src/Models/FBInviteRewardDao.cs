/*
 * Loads all invite reward rows through the shared connection and turns each into a business object
 * with just its id and required count; the class only reads.
 */
using System.Collections.Generic;
using System.Linq;

namespace QUARENEX.Models
{
    public static class FBInviteRewardDao
    {
        private static QUARENEX.Business.FBInviteReward Map (QUARENEX.Models.DB.FBInviteReward record)
        {
            return new QUARENEX.Business.FBInviteReward(){
                FBInviteRewardId = record.FBInviteRewardId,
                RequireCount = record.RequireCount,
                };
        }

        public static IEnumerable<QUARENEX.Business.FBInviteReward> GetAll()
        {
            return Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<QUARENEX.Models.DB.FBInviteReward>().ToList().Select(Map);
        }
    }
}
