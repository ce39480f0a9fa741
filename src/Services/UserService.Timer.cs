/*
 * Runs one second of the save's countdowns, in this order: the user data timers, each shop gacha's
 * energy refill, the starter pack, then the buffs. Each group saves its own rows through its DAO.
 */
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region Timer
        /// <summary>
        /// Called once a second by the start: every save timer above 0 goes down one second, and
        /// reaching 0 does what 0 means (daily bonus ready, new shop slots, one gacha energy, the
        /// starter pack's next phase). Changed rows are saved; the commit is left to pause/quit.
        /// </summary>
        public void UpdateTimers()
        {
            // The local is only shorthand; changes to it land on the cached UserData that the
            // single save below writes.
            UserData userData = UserData;
            bool userDataChanged = false;
            // Each timer is decremented first and then tested for 0, so its zero action runs only
            // on the tick that takes it from 1 to 0. A timer that is already 0 does nothing.
            if (userData.DailyBonusCooldownTime > 0)
            {
                userData.DailyBonusCooldownTime -= 1;
                userDataChanged = true;
                if (userData.DailyBonusCooldownTime == 0)
                    OnDailyBonusCooldownEnded();
            }
            if (userData.EventPackRemainTime > 0)
            {
                userData.EventPackRemainTime -= 1;
                userDataChanged = true;
            }
            if (userData.VideoRetryRecoverTime > 0)
            {
                userData.VideoRetryRecoverTime -= 1;
                userDataChanged = true;
            }
            if (userData.NpcAppearRemainTime > 0)
            {
                userData.NpcAppearRemainTime -= 1;
                userDataChanged = true;
                // A new NPC is drawn only when none is present. If the draw returns null, the id
                // is stored as 0.
                if (userData.NpcAppearRemainTime == 0 && userData.CurrentNpc == null)
                {
                    userData.CurrentNpc = GetRandomNpc();
                    userData.CurrentNpcId = userData.CurrentNpc == null ? 0 : userData.CurrentNpc.NpcId;
                }
            }
            if (userData.ShopBuyRefreshRemainTime > 0)
            {
                userData.ShopBuyRefreshRemainTime -= 1;
                userDataChanged = true;
                if (userData.ShopBuyRefreshRemainTime == 0)
                    RefreshShop();
            }
            // All the UserData countdowns share one save, made only if at least one of them
            // ticked.
            if (userDataChanged)
                UserDataDao.Save(userData);

            foreach (UserShopGacha userShopGacha in UserShopGachaList)
            {
                if (userShopGacha.EnergyRefreshRemainTime > 0)
                {
                    userShopGacha.EnergyRefreshRemainTime -= 1;
                    if (userShopGacha.EnergyRefreshRemainTime == 0)
                    {
                        // Energy is added, and the countdown restarts only while energy stays
                        // below the maximum. With Energy 4 and MaxEnergy 5 the gacha reaches 5 and
                        // its timer stays at 0. With Energy 3 it reaches 4 and the timer is reset
                        // to RefillEnergyTime.
                        if (userShopGacha.Energy < userShopGacha.MaxEnergy)
                            userShopGacha.Energy += 1;
                        if (userShopGacha.Energy < userShopGacha.MaxEnergy)
                            userShopGacha.EnergyRefreshRemainTime = userShopGacha.ShopGacha.RefillEnergyTime;
                    }
                    UserShopGachaDao.Save(userShopGacha);
                }
                else if (userShopGacha.Energy < userShopGacha.MaxEnergy)
                {
                    // the maximum was raised (skill, level, pet) while no countdown ran
                    userShopGacha.EnergyRefreshRemainTime = userShopGacha.ShopGacha.RefillEnergyTime;
                    UserShopGachaDao.Save(userShopGacha);
                }
            }

            if (UserStarterPack.ActionRemainTime > 0)
            {
                // When the countdown reaches 0, TimeoutUserStarterPack(false) takes over instead
                // of the save here.
                UserStarterPack.ActionRemainTime -= 1;
                if (UserStarterPack.ActionRemainTime == 0)
                    TimeoutUserStarterPack(false);
                else
                    UserStarterPackDao.Save(UserStarterPack);
            }

            foreach (UserBuff userBuff in UserBuffDict.Values)
            {
                // Buffs only count down here, and each ticking buff is saved. Nothing is triggered
                // when one reaches 0.
                if (userBuff.RemainTime > 0)
                {
                    userBuff.RemainTime -= 1;
                    UserBuffDao.Save(userBuff);
                }
            }
        }
        #endregion
    }
}
