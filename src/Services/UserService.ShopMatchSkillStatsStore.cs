/*
 * Loads game tables and per-user records into lazily filled caches and applies game rules on top
 * of them. Those rules cover weighted shop-match picks with ingredient rewards aimed at the user's
 * scarcest type, skill-driven buffs and gacha energy, per-user skill seeding and upgrades,
 * one-time first-open flags, cumulative user stats and store product lookups. Each [Preload]
 * property fills its cache from its DAO on first read and then reuses it, so every change here
 * updates the cached object and also calls the DAO's Save or Create. UpdateUserPlayerSkill is the
 * hub for skill state: it resolves level rows and pushes BonusShopGachaStep, RefreshTimeBuff and
 * gacha MaxEnergy, which the step, refresh-time and energy getters read later.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using QUARENEX.Models;
using QUARENEX.Business;
using UnityEngine;
using Melsatra;

namespace QUARENEX.Services
{
    public partial class UserService
    {   
        #region ShopMatch
        /// <summary>
        /// Filled once from the DAO and kept whole in memory; GetShopMatchRewardList filters it per
        /// match on every call.
        /// </summary>
        [Preload]
        public List<ShopMatchReward> ShopMatchRewardList {
            get{
                if (_ShopMatchRewardList == null)
                    _ShopMatchRewardList = ShopMatchRewardDao.GetAll().ToList();

                return _ShopMatchRewardList;
            }
        }

        private List<ShopMatchReward> GetShopMatchRewardList(int shopMatchId)
        {
            // Builds a new list on each call, in table order; that order decides the order of
            // entries in GetShopMatchItemList's result.
            return ShopMatchRewardList.Where(x=>x.ShopMatchId == shopMatchId).ToList();
        }

        /// <summary>
        /// Picks one ShopMatch by weight from those tied to the gacha whose level range holds the
        /// user's diner level, writes its id to shopMatchId and turns its reward rows into
        /// GachaItemInfo entries. With no candidates, shopMatchId keeps the caller's value and the
        /// result is empty.
        /// </summary>
        public List<GachaItemInfo> GetShopMatchItemList(int shopGachaId, ref int shopMatchId)
        {
            #region find user's lack ingredient type
            // Fallback used when there are no eligible types, or when no eligible type totals
            // fewer than 10000 units.
            string targetIngredientType = "Meat";
            int targetCount = 10000;
            // Eligible types come from unlocked, non-event ingredients the user holds. Ordering by
            // a random key shuffles them, so ties in the scan below go to whichever tied type
            // comes first.
            var types = UserIngredientList.Where(x=>x.Ingredient.UnlockDinerLevel <= UserData.DinerLevel && x.Ingredient.EventId == 0).Select(x=>x.Ingredient.IngredientType).Distinct().OrderBy(x=>SecureRandom.value);

            foreach (var ingredientType in types)
            {
                // The sum spans all of the user's entries of this type, including locked or event
                // ones. Example: Meat 30, Fish 12, Veg 12 gives Fish or Veg, whichever the shuffle
                // put first, because 12 < 12 is false.
                int count = UserIngredientList.Where(x=>x.Ingredient.IngredientType == ingredientType).Sum(x=>x.Quantity);
                if (count < targetCount)
                {
                    targetCount = count;
                    targetIngredientType = ingredientType;
                }
            }
            Debug.Log("TargetIngredientType = " + targetIngredientType);
            #endregion
            // Both ends of the diner level range are inclusive.
            List<ShopMatch> candidateList = ShopMatchList.Where(x=>x.ShopGachaId == shopGachaId && x.StartDinerLevel <= UserData.DinerLevel && UserData.DinerLevel <= x.EndDinerLevel).ToList();
            
            List<GachaItemInfo> result = new List<GachaItemInfo>();

            // The random value is scaled by the summed weight, so each candidate's share of the
            // total sets its chance.
            float totalWeight =candidateList.Sum(x=>x.Weight);
            float randomWeight = SecureRandom.value * totalWeight;
            
            // Each skipped candidate's weight is subtracted until the remainder fits. Example:
            // weights 5, 3, 2 and randomWeight 6.5: 6.5 > 5 leaves 1.5, and 1.5 <= 3 picks the
            // second match.
            foreach (ShopMatch shopMatch in candidateList)
            {
                if (randomWeight <= shopMatch.Weight)
                {
                    shopMatchId = shopMatch.ShopMatchId;
                    List<ShopMatchReward> shopMatchRewardList = GetShopMatchRewardList(shopMatch.ShopMatchId);
                    
                    #region ingredient result calcuation
                    // Filled in a fixed order: one-star picks, then two-star, then three-star. The
                    // reward types Ingredient1 to Ingredient4 index into this combined order.
                    List<Ingredient> selectIngredientList = new List<Ingredient>();

                    //one star ingredient
                    int oneStarCount = shopMatchRewardList.Where(x=>x.MatchRewardType.Contains("Ingredient") && x.Rarity == 1).Select(x=>x.MatchRewardType).Distinct().Count();
                    // Counts distinct Ingredient reward types at each rarity, not rows, so two
                    // rows that are both Ingredient1 at rarity 1 count once.
                    Debug.Log("shop match id = " + shopMatchId);
                    if (oneStarCount >= 1)
                    {
                        // The first one-star slot always gets the user's scarcest eligible type
                        // found above.
                        selectIngredientList.Add(GetIngredient(targetIngredientType, 1));
                        if (oneStarCount > 1)
                        {
                            // Any further one-star slots take other types in IngredientList order,
                            // not at random. Take returns fewer items when not enough qualify.
                            List<Ingredient> otherOneStarIngredientList =IngredientList.Where(x=>x.Rarity == 1 && x.UnlockDinerLevel <= UserData.DinerLevel && x.IngredientType != targetIngredientType && x.EventId == 0).Take(oneStarCount - 1).ToList();
                            foreach (Ingredient ingredient in otherOneStarIngredientList)
                            {
                                selectIngredientList.Add(ingredient);
                            }
                        }
                    }
                    
                    //two star ingredient
                    int twoStarCount = shopMatchRewardList.Where(x=>x.MatchRewardType.Contains("Ingredient") && x.Rarity == 2).Select(x=>x.MatchRewardType).Distinct().Count();
                    // Two-star picks ignore the target type and take the first qualifying entries
                    // in IngredientList order.
                    List<Ingredient> twoStarIngredientList = IngredientList.Where(x=>x.Rarity == 2 && x.UnlockDinerLevel <= UserData.DinerLevel && x.EventId == 0).Take(twoStarCount).ToList();

                    foreach (Ingredient ingredient in twoStarIngredientList)
                    {
                        selectIngredientList.Add(ingredient);
                    }

                    //three star ingredient
                    int threeStarCount = shopMatchRewardList.Where(x=>x.MatchRewardType.Contains("Ingredient") && x.Rarity == 3).Select(x=>x.MatchRewardType).Distinct().Count();
                    // Three-star picks follow the same first-in-order rule as two-star.
                    List<Ingredient> threeStarIngredientList = IngredientList.Where(x=>x.Rarity == 3 && x.UnlockDinerLevel <= UserData.DinerLevel && x.EventId == 0).Take(threeStarCount).ToList();

                    foreach (Ingredient ingredient in threeStarIngredientList)
                    {
                        selectIngredientList.Add(ingredient);
                    }
                    
                    // Each reward row adds one entry with quantity or amount 1. Ingredient1 to
                    // Ingredient4 map by position in selectIngredientList, whatever the rarity
                    // there, so Ingredient2 may hold a two-star pick when there is only one
                    // one-star slot.
                    foreach (ShopMatchReward shopMatchReward in shopMatchRewardList)
                    {
                        switch (shopMatchReward.MatchRewardType)
                        {
                            case "Ingredient1":
                                result.Add(new GachaItemInfo() { Ingredient = selectIngredientList[0], IngredientQuantity = 1 });
                                break;
                            case "Ingredient2":
                                result.Add(new GachaItemInfo() { Ingredient = selectIngredientList[1], IngredientQuantity = 1 });
                                break;
                            case "Ingredient3":
                                result.Add(new GachaItemInfo() { Ingredient = selectIngredientList[2], IngredientQuantity = 1 });
                                break;
                            case "Ingredient4":
                                result.Add(new GachaItemInfo() { Ingredient = selectIngredientList[3], IngredientQuantity = 1 });
                                break;
                            default:
                                // Any reward type other than the four ingredient slots is treated
                                // as a currency name.
                                result.Add(new GachaItemInfo() { CurrencyType = shopMatchReward.MatchRewardType, CurrencyAmount = 1 });
                                break;
                            
                        }
                    }
                    #endregion
                    // Leaving at the first fit means at most one ShopMatch adds rewards.
                    break;
                }
                else
                {
                    randomWeight -= shopMatch.Weight;
                }
            }
            return result;
            
        }
        #endregion
        #region PlayerSkill

        
        /// <summary>
        /// Keyed by PlayerSkillId; ToDictionary throws if two rows share an id.
        /// </summary>
        [Preload]
        public Dictionary<int, PlayerSkill> PlayerSkillDict {
            get{
                if (_PlayerSkillDict == null)
                    _PlayerSkillDict = PlayerSkillDao.GetAll().ToDictionary(x=>x.PlayerSkillId);

                return _PlayerSkillDict;
            }
        }

        
        
        
        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public PlayerSkill GetPlayerSkill(int playerSkillId)
        {
            return PlayerSkillDict.ContainsKey(playerSkillId) ? PlayerSkillDict[playerSkillId] : null;
        }
        
        /// <summary>
        /// Kept as a flat list, so each lookup scans it in order.
        /// </summary>
        [Preload]
        public List<PlayerSkillLevel> PlayerSkillLevelList {
            get{
                if (_PlayerSkillLevelList == null)
                    _PlayerSkillLevelList = PlayerSkillLevelDao.GetAll().ToList();

                return _PlayerSkillLevelList;
            }
        }
        
        
        /// <summary>
        /// Returns null when no row exists for that skill and level; callers here read that as no
        /// bonus, or as no next level.
        /// </summary>
        public PlayerSkillLevel GetPlayerSkillLevel(int playerSkillId, int level)
        {
            return PlayerSkillLevelList.FirstOrDefault(x=>x.PlayerSkillId == playerSkillId && x.Level == level);
        }
        
        /// <summary>
        /// Only gachas in Pattern mode get the skill bonus. BonusShopGachaStep is set by
        /// UpdateUserPlayerSkill, so it stays at its starting value until the skill dictionary has
        /// loaded.
        /// </summary>
        public int GetShopGachaStep(UserShopGacha userShopGacha)
        {
            if (userShopGacha.ShopGacha.GameMode == "Pattern")
                return userShopGacha.ShopGacha.Step + BonusShopGachaStep;

            return userShopGacha.ShopGacha.Step;
        }
        
        /// <summary>
        /// Non-event gachas (EventId 0) add the diner level's base energy, the bonus-energy skill
        /// amount and the customization bonus, each cast truncating toward zero. Example: 20 + 5.0
        /// + 2.7 gives 27. Event gachas use their fixed EventGachaEnergy with no bonuses.
        /// </summary>
        public int GetShopGachaMaxEnergy(UserShopGacha userShopGacha)
        {
            UserPlayerSkill userPlayerSkill = null;
            int result = 0;
            switch (userShopGacha.ShopGacha.EventId)
            {
                case 0:
                    result = UserData.CurrentDinerLevel.NormalGachaEnergy;
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.NormalGachaBonusEnergy);
                    result += userPlayerSkill != null && userPlayerSkill.CurrentPlayerSkillLevel != null ? (int)userPlayerSkill.CurrentPlayerSkillLevel.Amount : 0;
                    result += (int)GetCustomizationBonus("BonusEnergy");
                    break;
                default:
                    result = userShopGacha.ShopGacha.EventGachaEnergy;
                    break;
            }
            return result;
        }
        
        
        /// <summary>
        /// RefreshTimeBuff is a fraction cut from the configured time before rounding. Example:
        /// 3600 with buff 0.25 gives 3600 × 0.75 = 2700. Halves round to even under Math.Round's
        /// default.
        /// </summary>
        public int GetShopBuyRefreshTime()
        {
            return (int)Math.Round(GetGeneralConfig("ShopBuyRefreshTime") * (1f - RefreshTimeBuff));
        }

        
                
        /// <summary>
        /// this method only for getting player skill value
        /// </summary>
        public float GetPlayerSkillGachaTimeMultiplier(string toolType)
        {
            // Returns a time multiplier: 1 for an unknown tool, a skill the user doesn't hold, or
            // a missing level row; otherwise 1 minus the level amount, so an amount of 0.2 gives
            // 0.8.
            UserPlayerSkill userPlayerSkill = null;
            switch (toolType)
            {
                case "Pan":
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.PanReduceTime);
                    break;
                case "Pot":
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.PotReduceTime);
                    break;
                case "Oven":
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.OvenReduceTime);
                    break;
                case "Fryer":
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.FryerReduceTime);
                    break;
                case "Fridge":
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.FridgeReduceTime);
                    break;
                case "Grill":
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.GrillReduceTime);
                    break;
            }

            return userPlayerSkill == null || userPlayerSkill.CurrentPlayerSkillLevel == null ? 1 : 1f - userPlayerSkill.CurrentPlayerSkillLevel.Amount;
        }
        
        
        /// <summary>
        /// this method only for getting player skill value
        /// </summary>
        public float GetPlayerSkillToolFVBuff(string toolType)
        {
            // Uses the same tool mapping as the time multiplier but returns the raw level amount,
            // with 0 rather than 1 when there is nothing to apply.
            UserPlayerSkill userPlayerSkill = null;
            switch (toolType)
            {
                case "Pan":
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.PanFVBuff);
                    break;
                case "Pot":
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.PotFVBuff);
                    break;
                case "Oven":
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.OvenFVBuff);
                    break;
                case "Fryer":
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.FryerFVBuff);
                    break;
                case "Fridge":
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.FridgeFVBuff);
                    break;
                case "Grill":
                    userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.GrillFVBuff);
                    break;
            }

            return userPlayerSkill == null || userPlayerSkill.CurrentPlayerSkillLevel == null ? 0 : userPlayerSkill.CurrentPlayerSkillLevel.Amount;
        }
        
        
        /// <summary>
        /// this method only for getting player skill value
        /// </summary>
        public float GetPlayerSkillEventFVBuff()
        {
            // Same fallback as the tool buffs: 0 when the skill or its current level row is
            // missing.
            UserPlayerSkill userPlayerSkill = GetUserPlayerSkill(PlayerSkillId.EventFVBuff);
            return userPlayerSkill == null || userPlayerSkill.CurrentPlayerSkillLevel == null ? 0 : userPlayerSkill.CurrentPlayerSkillLevel.Amount;
        }
        
        
        
        /// <summary>
        /// On first load, each record is linked to its skill definition and refreshed. Reading this
        /// property can therefore reset BonusShopGachaStep, RefreshTimeBuff and every user gacha's
        /// MaxEnergy. The field is assigned before the loop, so the energy recomputation inside
        /// UpdateUserPlayerSkill reads the new dictionary and doesn't reload it.
        /// </summary>
        [Preload]
        public Dictionary<int, UserPlayerSkill> UserPlayerSkillDict {
            get{
                if (_UserPlayerSkillDict == null)
                {
                    _UserPlayerSkillDict = UserPlayerSkillDao.GetAll().ToDictionary(x=>x.PlayerSkillId);
                    foreach (UserPlayerSkill userPlayerSkill in _UserPlayerSkillDict.Values)
                    {
                        userPlayerSkill.PlayerSkill = GetPlayerSkill(userPlayerSkill.PlayerSkillId);
                        UpdateUserPlayerSkill(userPlayerSkill);
                    }
                }

                return _UserPlayerSkillDict;
            }
        }
        
        public UserPlayerSkill GetUserPlayerSkill(int playerSkillId)
        {
            return UserPlayerSkillDict.ContainsKey(playerSkillId) ? UserPlayerSkillDict[playerSkillId] : null;
        }
        
        /// <summary>
        /// Maps only to each tool's ReduceTime skill; tool names not listed give null.
        /// </summary>
        public UserPlayerSkill GetUserPlayerSkill(string toolType)
        {
            switch (toolType)
            {
                case "Pan":
                    return GetUserPlayerSkill(PlayerSkillId.PanReduceTime);
                case "Pot":
                    return GetUserPlayerSkill(PlayerSkillId.PotReduceTime);
                case "Oven":
                    return GetUserPlayerSkill(PlayerSkillId.OvenReduceTime);
                case "Grill":
                    return GetUserPlayerSkill(PlayerSkillId.GrillReduceTime);
                case "Fryer":
                    return GetUserPlayerSkill(PlayerSkillId.FryerReduceTime);
                case "Fridge":
                    return GetUserPlayerSkill(PlayerSkillId.FridgeReduceTime);
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Returns 0 when the user lacks the skill or its current level row is missing.
        /// </summary>
        public float GetPlayerSkillAmount(int playerSkillId)
        {
            return UserPlayerSkillDict.ContainsKey(playerSkillId) && UserPlayerSkillDict[playerSkillId].CurrentPlayerSkillLevel != null ? UserPlayerSkillDict[playerSkillId].CurrentPlayerSkillLevel.Amount : 0;
        }
        
        /// <summary>
        /// Creates a level-0 record for each defined skill the user lacks. Level rows and derived
        /// values are resolved first, then the record is persisted and cached. Only skills that
        /// unlock above diner level 1 start with IsNew set.
        /// </summary>
        public        void InitUserPlayerSkill()
        {
            foreach (PlayerSkill playerSkill in PlayerSkillDict.Values)
            {
                if (!UserPlayerSkillDict.ContainsKey(playerSkill.PlayerSkillId))
                {

                    UserPlayerSkill userPlayerSkill = new UserPlayerSkill
                    {
                        PlayerSkillId = playerSkill.PlayerSkillId,
                        Level = 0,
                        IsNew = playerSkill.UnlockDinerLevel > 1
                    };
                    userPlayerSkill.PlayerSkill = playerSkill;
                    
                    UpdateUserPlayerSkill(userPlayerSkill);
                    
                    UserPlayerSkillDao.Create(userPlayerSkill);
                    
                    UserPlayerSkillDict.Add(playerSkill.PlayerSkillId, userPlayerSkill);    
                }
            }
        }
        
        /// <summary>
        /// Clears the flag only once the skill is unlocked at the current diner level. A locked
        /// skill keeps its flag, so it shows as new again after unlocking.
        /// </summary>
        public void ReadUserPlayerSkill(UserPlayerSkill userPlayerSkill)
        {
            if (userPlayerSkill.IsNew && userPlayerSkill.PlayerSkill.UnlockDinerLevel <= UserData.DinerLevel)
            {
                userPlayerSkill.IsNew = false;
                UserPlayerSkillDao.Save(userPlayerSkill);
            }
        }
        
        /// <summary>
        /// Uses the same test as ReadUserPlayerSkill: a skill that is new but still locked doesn't
        /// count.
        /// </summary>
        public bool HasNewPlayerSkill()
        {
            return UserPlayerSkillDict.Values.Any(x=>x.IsNew && x.PlayerSkill.UnlockDinerLevel <= UserData.DinerLevel);
        }
        
        /// <summary>
        /// offset resolves rows for a level not yet stored on the record. Example: Level 2 with
        /// offset 1 sets current to row 3 and next to row 4. Missing rows become null.
        /// </summary>
        public void UpdateUserPlayerSkill(UserPlayerSkill userPlayerSkill, int offset = 0)
        {
            userPlayerSkill.CurrentPlayerSkillLevel = GetPlayerSkillLevel(userPlayerSkill.PlayerSkillId, userPlayerSkill.Level + offset);
            userPlayerSkill.NextPlayerSkillLevel = GetPlayerSkillLevel(userPlayerSkill.PlayerSkillId, userPlayerSkill.Level + offset + 1);
            
            // Only these three skills push values into service-wide state; the rest just get their
            // rows updated.
            switch (userPlayerSkill.PlayerSkillId)
            {
                case PlayerSkillId.BonusShopGachaStep:
                    BonusShopGachaStep = userPlayerSkill.CurrentPlayerSkillLevel != null ? (int)userPlayerSkill.CurrentPlayerSkillLevel.Amount : 0;
                    break;
                case PlayerSkillId.ShopBuyRefreshTimeBuff:
                    RefreshTimeBuff = userPlayerSkill.CurrentPlayerSkillLevel != null ? userPlayerSkill.CurrentPlayerSkillLevel.Amount : 0;
                    break;
                case PlayerSkillId.NormalGachaBonusEnergy:
                    foreach (UserShopGacha userShopGacha in UserShopGachaList)
                    {
                        // Recomputes the cap for every user gacha. Event gachas fall back to their
                        // fixed value inside GetShopGachaMaxEnergy.
                        userShopGacha.MaxEnergy = GetShopGachaMaxEnergy(userShopGacha);
                    }
                    break;
                default:
                    break;
            }


        }
        /// <summary>
        /// False at the top level, where there is no next row, or when the upgrade currency can't
        /// be spent.
        /// </summary>
        public bool CanUpgradePlayerSkill(UserPlayerSkill userPlayerSkill)
        {
            if (userPlayerSkill.NextPlayerSkillLevel == null)
                return false;
            
            return CanSpendCurrency(userPlayerSkill.NextPlayerSkillLevel.UpgradeCurrencyType, userPlayerSkill.NextPlayerSkillLevel.UpgradeCurrencyAmount);
        }

        /// <summary>
        /// Expects a non-null NextPlayerSkillLevel, as CanUpgradePlayerSkill checks. The cost comes
        /// from the next row, rows are refreshed with offset 1 while Level still holds the old
        /// value, and then Level is incremented. After this, the current and next rows line up with
        /// the stored level.
        /// </summary>
        public void UpgradePlayerSkill(UserPlayerSkill userPlayerSkill)
        {
            SpendCurrency(userPlayerSkill.NextPlayerSkillLevel.UpgradeCurrencyType, userPlayerSkill.NextPlayerSkillLevel.UpgradeCurrencyAmount);
            UpdateUserPlayerSkill(userPlayerSkill, 1);
            userPlayerSkill.Level++;
            UserPlayerSkillDao.Save(userPlayerSkill);
        }
        
        
        #endregion
        
        #region UserFirstOpen
        /// <summary>
        /// Keyed by stat key string, with one record per key; duplicate keys make ToDictionary
        /// throw.
        /// </summary>
        [Preload]
        public Dictionary<string, UserFirstOpen> UserFirstOpenDict {
            get{
                if (_UserFirstOpenDict == null)
                    _UserFirstOpenDict = UserFirstOpenDao.GetAll().ToDictionary(x=>x.StatsType);

                return _UserFirstOpenDict;
            }
        }
        
        public UserFirstOpen GetUserFirstOpen(string statsType)
        {
            return UserFirstOpenDict.ContainsKey(statsType) ? UserFirstOpenDict[statsType] : null;
        }
        
        /// <summary>
        /// Reads every public static field of StatsType by reflection; for static fields, GetValue
        /// ignores the instance passed. Keys containing "firstopen" that have no record yet get a
        /// new unopened one, persisted and cached.
        /// </summary>
        public void InitUserFirstOpen()
        {
            
            FieldInfo[] fields = typeof(StatsType).GetFields(BindingFlags.Static | BindingFlags.Public);
            for(int index = 0; index < fields.Length; ++index)
            {            
                var value = fields[index].GetValue(this).ToString();
                if(!value.Contains("firstopen"))
                    continue;

                UserFirstOpen userFirstOpen = GetUserFirstOpen(value);
                if (userFirstOpen == null)
                {
                    userFirstOpen = new UserFirstOpen
                    {
                        StatsType = value,
                        Opened = false,
                    };
                
                    UserFirstOpenDao.Create(userFirstOpen);
                
                    UserFirstOpenDict.Add(value, userFirstOpen);    
                }
            }
        }
        
        /// <summary>
        /// Sends each first-open key at most once, and only when the project details enable it. The
        /// opened flag is saved and committed before tracking, with the diner level as the value.
        /// Keys without a seeded record do nothing.
        /// </summary>
        public void TrackFirstOpenStats(string statsType)
        {
            if(!ProjectApplicationDetails.CurrentDetails.EnableFirstOpenStats)
                return;
            
            UserFirstOpen userFirstOpen = GetUserFirstOpen(statsType);
            if (userFirstOpen != null && !userFirstOpen.Opened)
            {
                userFirstOpen.Opened = true;
                UserFirstOpenDao.Save(userFirstOpen);
                CommitUnitOfWork();
                
                TrackStats(statsType, UserData.DinerLevel.ToString());
            }
        }
        #endregion


        #region UserStats
        
        /// <summary>
        /// Treated as a single-row table: the first stored row is used. When none exists, a record
        /// with zero counts and false flags is created and persisted.
        /// </summary>
        [Preload]
        public UserStats UserStats {
            get{
                if (_UserStats == null)
                {
                    _UserStats = UserStatsDao.GetAll().ToList().FirstOrDefault();
                    if( _UserStats == null)
                    {
                        _UserStats = new UserStats
                        {
                            UsedCheat = false,
                            WinFoodQuizCount = 0,
                            UseMagicPowderCount = 0,
                            CookCount = 0,
                            ShinyCookCount = 0,
                            LevelDishCount = 0,
                            FacebookButtonShown = false,
                            FacebookShared = false,
                            FBInviteOverlayCount = 0,
                            FBInviteAcceptCount = 0,
                        };
                        
                        UserStatsDao.Create(_UserStats);
                     }
                }

                return _UserStats;
            }
        }
        
        /// <summary>
        /// Writes only on the first change; nothing here clears the flag.
        /// </summary>
        public void UpdateUsedCheat()
        {
            if(!UserStats.UsedCheat)
            {
                UserStats.UsedCheat = true;
                UserStatsDao.Save(UserStats);
            }
        }
        
        public void UpdateWinFoodQuizCount()
        {
            UserStats.WinFoodQuizCount += 1;
            UserStatsDao.Save(UserStats);
        }
        
        public void ResetLevelDishCount()
        {
            UserStats.LevelDishCount = 0;
            UserStatsDao.Save(UserStats);
        }
        
        public void AddLevelDishCount()
        {
            UserStats.LevelDishCount+= 1;
            UserStatsDao.Save(UserStats);
        }
        
        /// <summary>
        /// Unlike most updates here, this one commits the unit of work and the database at once,
        /// and only on the first change.
        /// </summary>
        public void UpdateFacebookButtonShown()
        {
            if(!UserStats.FacebookButtonShown)
            {
                UserStats.FacebookButtonShown = true;
                UserStatsDao.Save(UserStats);
                CommitUnitOfWork();
                CommitDatabase();
            }
        }
        
        /// <summary>
        /// Follows the same once-only, commit-at-once pattern as the button-shown flag.
        /// </summary>
        public void UpdateFacebookShared()
        {
            if(!UserStats.FacebookShared)
            {
                UserStats.FacebookShared = true;
                UserStatsDao.Save(UserStats);
                Debug.Log("FacebookShared: " + UserStats.FacebookShared);
                CommitUnitOfWork();
                CommitDatabase();
            }
        }
        
        /// <summary>
        /// Stores a new start time and sends the start event only when the event or level changes.
        /// Repeat calls for the same level keep the first start time. The level is padded with
        /// "D3", so 7 becomes "007".
        /// </summary>
        public void CheckUpdateEventLevelStart(int eventId, int level)
        {
            if( (UserStats.CacheEventId != eventId) || (UserStats.CacheEventLevel != level))
            {
                UserStats.CacheEventId = eventId;
                UserStats.CacheEventLevel = level;
                UserStats.CacheEventLevelStartTime = ServerEventService.GetCurrentServerTime();
                UserStatsDao.Save(UserStats);
                
                TrackStats("event_level_start_{0}_{1}", string.Empty, eventId.ToString(), level.ToString("D3"));
            }
        }
        
        /// <summary>
        /// Sends the time elapsed since the cached start, and only if that start was for this same
        /// event and level. The cache isn't cleared, so a second finish call sends again with a
        /// longer time.
        /// </summary>
        public void CheckUpdateEventLevelFinish(int eventId, int level)
        {
            if( (UserStats.CacheEventId == eventId) && (UserStats.CacheEventLevel == level))
            {
                long time = ServerEventService.GetCurrentServerTime() - UserStats.CacheEventLevelStartTime;
                TrackStats("event_level_finish_{0}_{1}", time.ToString(), eventId.ToString(), level.ToString("D3"));
            }
        }
        
        /// <summary>
        /// Keeps the highest count seen; lower values are ignored.
        /// </summary>
        public void UpdateFBInviteAcceptCount(int count)
        {
            if(UserStats.FBInviteAcceptCount < count)
            {
                UserStats.FBInviteAcceptCount = count;
                UserStatsDao.Save(UserStats);
            }
        }
        
        /// <summary>
        /// Adds to a running total, whereas the accept count stores a maximum.
        /// </summary>
        public void UpdateFBInviteOverlayCount(int count)
        {
            UserStats.FBInviteOverlayCount += count;
            UserStatsDao.Save(UserStats);
        }
        
        public void UpdateHighRatingButtonClicked()
        {
            UserStats.HighRatingButtonClicked = true;
            UserStatsDao.Save(UserStats);
        }
        
        /// <summary>
        /// The lock serializes sends. Keys listed in the first group fill one placeholder from
        /// subString1, those in the second group fill two from subString1 and subString2, and any
        /// other key is sent as-is. Example: "event_level_start_{0}_{1}" with "12" and "007"
        /// becomes "event_level_start_12_007".
        /// </summary>
        public void TrackStats(string statsType, string value = "", string subString1 = "", string subString2 = "")
        {
            lock (_statsLock)
            {
                switch(statsType)
                {
                    case "level_dishcount_{0}":
                    case "level_playtime_{0}":
                    case "level_coinamount_{0}":
                    case "cook_rush_{0}":
                    case "triggerevent_{0}":
                    case "buy_tool_{0}":
                    case "buy_booster_{0}":
                    case "buy_customization_{0}":
                    case "shopgacha_{0}":
                    case "shopgacha_gem_{0}":
                    case "shopgacha_video_{0}":
                    case "starterpack_open_{0}":
                    case "starterpack_close_{0}":
                    case "starterpack_purchaseattempt_{0}":
                    case "starterpack_purchasefail_{0}":
                    case "starterpack_purchasesuccess_{0}":
                    case "fbinvite_sumbit_{0}":
                    case "fbinvite_accept_{0}":
                    case "fbinvite_claim_{0}":
                        string formattedStatsType = string.Format(statsType, subString1);
                        // An empty value sends the event with no value argument at all.
                        if(value!=string.Empty)
                            TenjinService.TrackEvent(formattedStatsType, value);
                        else
                            TenjinService.TrackEvent(formattedStatsType);
                        break;
                    
                    case "event_level_start_{0}_{1}":
                    case "event_level_finish_{0}_{1}":
                    case "buy_playerskill_{0}_{1}":
                    case "tutorial_{0}_{1}":
                        formattedStatsType = string.Format(statsType, subString1, subString2);
                        if(value!=string.Empty)
                            TenjinService.TrackEvent(formattedStatsType, value);
                        else
                            TenjinService.TrackEvent(formattedStatsType);
                        break;

                    default:
                        if(value!=string.Empty)
                            TenjinService.TrackEvent(statsType, value);
                        else
                            TenjinService.TrackEvent(statsType);
                        break;
                }
            }
        }
        #endregion    
        
        #region UserStoreProduct
        /// <summary>
        /// Lookups below return the first product matching the id or sku, or null.
        /// </summary>
        [Preload]
        public List<StoreProduct> StoreProductList {
            get{
                if (_StoreProductList == null)
                    _StoreProductList = StoreProductDao.GetAll().ToList();

                return _StoreProductList;
            }
        }

        public StoreProduct GetStoreProduct(int storeProductId)
        {
            return StoreProductList.FirstOrDefault(x=>x.StoreProductId == storeProductId);
        }
        
        public StoreProduct GetStoreProductBySku(string sku)
        {
            return StoreProductList.FirstOrDefault(x=>x.Sku == sku);
        }
        
        /// <summary>
        /// Among products of StoreType "Store" whose first reward is the currency and covers the
        /// amount, keeps the first such product and also the list's last product if that one
        /// qualifies. Example: B and D qualify with E last gives [B]; if E also qualifies, [B, E].
        /// </summary>
        public List<StoreProduct> GetNotEnoughGemStoreProductList(string currencyType, int requireAmount)
        {
            
            List<StoreProduct> result = new List<StoreProduct>();
            bool addLast = false;
            var currencyPackList = StoreProductList.Where(x=>x.StoreType == "Store").ToList();
            foreach (StoreProduct storeProduct in currencyPackList)
            {
                Reward reward = GetRewardList(storeProduct.RewardGroup).First();
                if (reward.RewardType == currencyType && reward.RewardAmount >= requireAmount)
                {
                    if (!addLast)
                    {
                        result.Add(storeProduct);
                        addLast = true;
                    }
                    else if (storeProduct == currencyPackList.Last())
                    {
                        result.Add(storeProduct);
                    }
                }
            }
            return result;
        }

        [Preload]
        public List<UserStoreProduct> UserStoreProductList {
            get{
                if (_UserStoreProductList == null)
                    _UserStoreProductList = UserStoreProductDao.GetAll().ToList();

                return _UserStoreProductList;
            }
        }
        /// <summary>
        /// Cache for UserStoreProductList; stays null until the property's first read loads it.
        /// </summary>
        private List<UserStoreProduct> _UserStoreProductList;

        public UserStoreProduct GetUserStoreProduct(int storeProductId)
        {
            return UserStoreProductList.FirstOrDefault(x=>x.StoreProductId == storeProductId);
        }
        
        /// <summary>
        /// Increments only an existing record; none is created here. If the product belongs to the
        /// active starter pack, the pack is marked purchased, its product is cleared and it moves
        /// to Cooldown with no remaining time.
        /// </summary>
        public void UpdatePurchaseCount(int storeProductId)
        {
            UserStoreProduct userStoreProduct = GetUserStoreProduct(storeProductId);
            if (userStoreProduct != null)
            {
                userStoreProduct.PurchaseCount+=1;
                UserStoreProductDao.Save(userStoreProduct);
                
                if (UserStarterPack != null && UserStarterPack.StoreProduct != null && UserStarterPack.ActionType == "Active" && UserStarterPack.StoreProduct.StoreProductId == storeProductId)
                {
                    UserStarterPack.StoreProduct = null;
                    UserStarterPack.ActionRemainTime = 0;
                    UserStarterPack.ActionType = "Cooldown";
                    UserStarterPack.Purchased = true;
                    UserStarterPackDao.Save(UserStarterPack);
                }
            }
            
        }
        
        
        #endregion        
        
        
    }
}
