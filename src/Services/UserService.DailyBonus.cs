using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region DailyBonus
        [Preload]
        public Dictionary<int, DailyBonus> DailyBonusDict {
            get{
                if (_DailyBonusDict == null)
                    _DailyBonusDict = DailyBonusDao.GetAll().OrderBy(x=>x.Day).ToDictionary(x=>x.Day);

                return _DailyBonusDict;
            }
        }
        private Dictionary<int, DailyBonus> _DailyBonusDict;

        /// <summary>
        /// Grants the day's reward group, records the day and starts the cooldown of the general
        /// config "DailyBonusCooldownTime" (seconds).
        /// </summary>
        public void CollectDailyBonus(int day)
        {
            EarnRewardGroup(DailyBonusDict[day].RewardGroup);
            UserData.DailyBonusLastCollectDay = day;
            UserData.HasDailyBonus = false;
            UserData.DailyBonusCooldownTime = (int)GetGeneralConfig("DailyBonusCooldownTime");
            UserDataDao.Save(UserData);
        }

        /// <summary>
        /// Back to day 0, so the next collection is day 1.
        /// </summary>
        public void ResetDailyBonus()
        {
            UserData.DailyBonusLastCollectDay = 0;
            UserDataDao.Save(UserData);
        }

        /// <summary>
        /// Called when the cooldown reaches 0: the next day can be collected.
        /// </summary>
        public void OnDailyBonusCooldownEnded()
        {
            UserData.HasDailyBonus = true;
            UserDataDao.Save(UserData);
        }
        #endregion
    }
}
