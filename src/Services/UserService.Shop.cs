/*
 * Keeps the shop's config tables and the player's shop rows, each loaded once on first read and
 * cached. Player slot and gacha rows are linked to their config objects when first loaded.
 * InitUserShopSlot creates a slot row for each unlocked slot the player lacks and fills it by a
 * weighted draw among the configs that fit the diner level and running event. RefreshShop redraws
 * every slot, restarts the countdown and raises a flag that ResetShowShopRefreshed clears. Gacha
 * rows start at full energy, and spending energy starts a refill countdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;
using Melsatra;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region ShopMatch
        /// <summary>
        /// Read once from the DAO and cached; every later read returns the same list object.
        /// </summary>
        [Preload]
        public List<ShopMatch> ShopMatchList {
            get{
                if (_ShopMatchList == null)
                    _ShopMatchList = ShopMatchDao.GetAll().ToList();

                return _ShopMatchList;
            }
        }
        private List<ShopMatch> _ShopMatchList;
        private List<ShopMatchReward> _ShopMatchRewardList;
        #endregion

        #region UserShopSlot
        [Preload]
        public List<ShopSlot> ShopSlotList {
            get{
                if (_ShopSlotList == null)
                    _ShopSlotList = ShopSlotDao.GetAll().ToList();

                return _ShopSlotList;
            }
        }
        private List<ShopSlot> _ShopSlotList;

        [Preload]
        public List<ShopBuyConfig> ShopBuyConfigList {
            get{
                if (_ShopBuyConfigList == null)
                    _ShopBuyConfigList = ShopBuyConfigDao.GetAll().ToList();

                return _ShopBuyConfigList;
            }
        }
        private List<ShopBuyConfig> _ShopBuyConfigList;

        [Preload]
        public List<UserShopSlot> UserShopSlotList {
            get{
                if (_UserShopSlotList == null)
                {
                    // Sorted by Slot on load; each row's ShopBuyConfig is looked up by id and
                    // stays null when the id, such as 0 after an empty draw, matches no config.
                    _UserShopSlotList = UserShopSlotDao.GetAll().OrderBy(x=>x.Slot).ToList();
                    foreach (UserShopSlot userShopSlot in _UserShopSlotList)
                    {
                        userShopSlot.ShopBuyConfig = ShopBuyConfigList.FirstOrDefault(x=>x.ShopBuyConfigId == userShopSlot.ShopBuyConfigId);
                    }
                }

                return _UserShopSlotList;
            }
        }
        private List<UserShopSlot> _UserShopSlotList;

        /// <summary>
        /// Creates a drawn row for every ShopSlot unlocked at the diner level that the player lacks,
        /// and starts the refresh countdown of a new save.
        /// </summary>
        public void InitUserShopSlot()
        {
            // Slots the player already holds are skipped, so a later call adds only newly unlocked
            // slots; new rows are appended, so with slots 1 and 3 held, an added slot 2 comes
            // after 3 in the cached list until the next load.
            foreach (ShopSlot shopSlot in ShopSlotList.Where(x=>x.UnlockDinerLevel <= UserData.DinerLevel).OrderBy(x=>x.Slot))
            {
                if (!UserShopSlotList.Any(x=>x.Slot == shopSlot.Slot))
                {
                    UserShopSlot userShopSlot = new UserShopSlot { Slot = shopSlot.Slot };
                    DrawShopBuyConfig(userShopSlot);
                    // The row is persisted and added to the cached list, so the Any check and
                    // later readers see it without a reload.
                    UserShopSlotDao.Create(userShopSlot);
                    UserShopSlotList.Add(userShopSlot);
                }
            }

            // Zero counts as unset, so a save sitting at exactly 0 when this runs also gets a full
            // refresh time.
            if (UserData.ShopBuyRefreshRemainTime == 0)
            {
                UserData.ShopBuyRefreshRemainTime = GetShopBuyRefreshTime();
                UserDataDao.Save(UserData);
            }
        }

        /// <summary>
        /// Picks one item with a chance proportional to its weight, as GetShopMatchItemList does;
        /// null for an empty list.
        /// </summary>
        public T DrawByWeight<T>(List<T> candidateList, Func<T, float> weight) where T : class
        {
            // With weights 1 and 3 the total is 4; a scaled value of 2.5 is above 1, drops to 1.5,
            // and is within 3, so the second item is chosen. The weight function is called more
            // than once per item, so it must return the same value each time.
            float randomWeight = SecureRandom.value * candidateList.Sum(weight);
            foreach (T candidate in candidateList)
            {
                // A value landing exactly on a boundary goes to the earlier item.
                if (randomWeight <= weight(candidate))
                    return candidate;
                randomWeight -= weight(candidate);
            }
            // Reached when the scaled value is above every remaining weight, for example through
            // float rounding; on an empty list the sum is 0 and this returns null.
            return candidateList.LastOrDefault();
        }

        /// <summary>
        /// Weighted draw among the configs of the slot whose diner-level range holds the player's
        /// level (event configs only while their event runs). A weight of 0 is never picked.
        /// </summary>
        private void DrawShopBuyConfig(UserShopSlot userShopSlot)
        {
            // The level range includes both ends: with StartDinerLevel 3 and EndDinerLevel 5,
            // level 5 qualifies but 6 does not. Configs with EventId 0 are always eligible, and
            // when ServerEventId is 0 only those match.
            List<ShopBuyConfig> candidateList = ShopBuyConfigList.Where(x=>x.Slot == userShopSlot.Slot && x.Weight > 0 && x.StartDinerLevel <= UserData.DinerLevel && UserData.DinerLevel <= x.EndDinerLevel && (x.EventId == 0 || x.EventId == UserData.ServerEventId)).ToList();
            ShopBuyConfig result = DrawByWeight(candidateList, x=>x.Weight);

            userShopSlot.ShopBuyConfig = result;
            // An empty candidate list leaves the slot with no config, id 0 and not bought.
            userShopSlot.ShopBuyConfigId = result == null ? 0 : result.ShopBuyConfigId;
            userShopSlot.IsBought = false;
        }

        /// <summary>
        /// Every slot drawn again and not bought, then the countdown restarts (ShopPanelView rebinds
        /// its slots when it sees the full refresh time). The slot count stays as ShopPanelView built
        /// its views: slots a level-up unlocks are added at the next start.
        /// </summary>
        public void RefreshShop()
        {
            foreach (UserShopSlot userShopSlot in UserShopSlotList)
            {
                DrawShopBuyConfig(userShopSlot);
                // Rows already exist here, so they are saved rather than created.
                UserShopSlotDao.Save(userShopSlot);
            }

            // Stays true until ResetShowShopRefreshed clears it.
            UserData.ShowShopRefreshed = true;
            UserData.ShopBuyRefreshRemainTime = GetShopBuyRefreshTime();
            UserDataDao.Save(UserData);
        }

        public void ResetShowShopRefreshed()
        {
            // The check skips a save when the flag is already false.
            if (UserData.ShowShopRefreshed)
            {
                UserData.ShowShopRefreshed = false;
                UserDataDao.Save(UserData);
            }
        }
        #endregion

        #region UserShopGacha
        [Preload]
        public List<ShopGacha> ShopGachaList {
            get{
                if (_ShopGachaList == null)
                    _ShopGachaList = ShopGachaDao.GetAll().ToList();

                return _ShopGachaList;
            }
        }
        private List<ShopGacha> _ShopGachaList;

        [Preload]
        public List<ShopGachaConfig> ShopGachaConfigList {
            get{
                if (_ShopGachaConfigList == null)
                    _ShopGachaConfigList = ShopGachaConfigDao.GetAll().ToList();

                return _ShopGachaConfigList;
            }
        }
        private List<ShopGachaConfig> _ShopGachaConfigList;

        [Preload]
        public List<ShopGachaBonus> ShopGachaBonusList {
            get{
                if (_ShopGachaBonusList == null)
                    _ShopGachaBonusList = ShopGachaBonusDao.GetAll().ToList();

                return _ShopGachaBonusList;
            }
        }
        private List<ShopGachaBonus> _ShopGachaBonusList;

        public List<ShopGachaConfig> GetShopGachaConfigList(int shopGachaId)
        {
            return ShopGachaConfigList.Where(x=>x.ShopGachaId == shopGachaId).ToList();
        }

        public List<ShopGachaBonus> GetShopGachaBonusList(int shopGachaId)
        {
            return ShopGachaBonusList.Where(x=>x.ShopGachaId == shopGachaId).ToList();
        }

        [Preload]
        public List<UserShopGacha> UserShopGachaList {
            get{
                if (_UserShopGachaList == null)
                {
                    _UserShopGachaList = UserShopGachaDao.GetAll().ToList();
                    foreach (UserShopGacha userShopGacha in _UserShopGachaList)
                    {
                        // GetUserShopGachaByEventId and UseShopGachaEnergy read through this link,
                        // so each row's ShopGachaId needs a matching ShopGacha.
                        userShopGacha.ShopGacha = ShopGachaList.FirstOrDefault(x=>x.ShopGachaId == userShopGacha.ShopGachaId);
                    }
                }

                return _UserShopGachaList;
            }
        }
        private List<UserShopGacha> _UserShopGachaList;

        /// <summary>
        /// Creates a full row for every ShopGacha the player lacks.
        /// </summary>
        public void InitUserShopGacha()
        {
            foreach (ShopGacha shopGacha in ShopGachaList)
            {
                if (!UserShopGachaList.Any(x=>x.ShopGachaId == shopGacha.ShopGachaId))
                {
                    // ShopGacha is set here because new rows do not pass through the join in
                    // UserShopGachaList's loader.
                    UserShopGacha userShopGacha = new UserShopGacha { ShopGachaId = shopGacha.ShopGachaId, ShopGacha = shopGacha };
                    userShopGacha.MaxEnergy = GetShopGachaMaxEnergy(userShopGacha);
                    userShopGacha.Energy = userShopGacha.MaxEnergy;
                    UserShopGachaDao.Create(userShopGacha);
                    UserShopGachaList.Add(userShopGacha);
                }
            }
        }

        public UserShopGacha GetUserShopGachaByEventId(int eventId)
        {
            // Returns the first gacha tied to the event, or null if there is none.
            return UserShopGachaList.FirstOrDefault(x=>x.ShopGacha.EventId == eventId);
        }

        /// <summary>
        /// Takes one energy; below the maximum the refill countdown starts unless it already runs.
        /// </summary>
        public void UseShopGachaEnergy(UserShopGacha userShopGacha)
        {
            // Energy is lowered with no check, so callers must first confirm that some remains.
            userShopGacha.Energy -= 1;
            // With a maximum of 5, a use from 5 to 4 starts a countdown of RefillEnergyTime; a
            // further use from 4 to 3 leaves the running countdown alone.
            if (userShopGacha.Energy < userShopGacha.MaxEnergy && userShopGacha.EnergyRefreshRemainTime == 0)
                userShopGacha.EnergyRefreshRemainTime = userShopGacha.ShopGacha.RefillEnergyTime;
            UserShopGachaDao.Save(userShopGacha);
        }

        /// <summary>
        /// Every gacha's maximum energy again, after what it depends on changed (diner level,
        /// equipped customization).
        /// </summary>
        private void UpdateShopGachaMaxEnergy()
        {
            foreach (UserShopGacha userShopGacha in UserShopGachaList)
            {
                // Only MaxEnergy changes, so Energy can stay above a lowered maximum or below a
                // raised one.
                userShopGacha.MaxEnergy = GetShopGachaMaxEnergy(userShopGacha);
                UserShopGachaDao.Save(userShopGacha);
            }
        }

        public void ResetShopGachaEnergy(UserShopGacha userShopGacha)
        {
            userShopGacha.MaxEnergy = GetShopGachaMaxEnergy(userShopGacha);
            userShopGacha.Energy = userShopGacha.MaxEnergy;
            // Zero stops the refill countdown, and UseShopGachaEnergy treats 0 as not running.
            userShopGacha.EnergyRefreshRemainTime = 0;
            UserShopGachaDao.Save(userShopGacha);
        }

        public bool HasServerEvent()
        {
            // ServerEventId 0 means no event is running, which is also how DrawShopBuyConfig
            // treats event 0.
            return UserData.ServerEventId != 0;
        }

        public bool HasServerEventInfo()
        {
            // True only when ServerEventList has an entry for the current id; with no event, that
            // means an entry with EventId 0.
            return ServerEventList.Any(x=>x.EventId == UserData.ServerEventId);
        }

        /// <summary>
        /// Match gacha currency is doubled while buff 3 runs or an equipped customization has the
        /// "DoubleShopGachaBonus" bonus (buff 2 doubles the ingredients instead).
        /// </summary>
        public bool HasDoubleShopGachaBonus()
        {
            UserBuff userBuff = GetUserBuff(3);
            // The buff counts only while its remaining time is positive, and the customization
            // bonus counts for any positive value.
            return (userBuff != null && userBuff.RemainTime > 0) || GetCustomizationBonus("DoubleShopGachaBonus") > 0;
        }

        public void ResetVideoRetryRecoverTime()
        {
            // The general config value is cast to int, which drops any fractional part.
            UserData.VideoRetryRecoverTime = (int)GetGeneralConfig("VideoRetryRecoverTime");
            UserDataDao.Save(UserData);
        }
        #endregion
    }
}
