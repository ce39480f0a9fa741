using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region Cheat
        /// <summary>
        /// The cheat flags are not saved: every start has them off.
        /// </summary>
        public bool CheatBuyIAP { get; private set; }
        public bool CheatSkipVideo { get; private set; }
        public bool CheatForceShiny { get; private set; }
        public bool CheatShowHint { get; private set; }
        public bool CheatEventSeatCooldown { get; private set; }
        /// <summary>
        /// 0 = none; the toggle steps through the trigger event ids in order, then back to 0.
        /// </summary>
        public int CheatTriggerEventId { get; private set; }

        public void ToggleCheatBuyIAP()
        {
            CheatBuyIAP = !CheatBuyIAP;
        }

        public void ToggleCheatSkipVideo()
        {
            CheatSkipVideo = !CheatSkipVideo;
        }

        public void ToggleCheatForceShiny()
        {
            CheatForceShiny = !CheatForceShiny;
        }

        public void ToggleCheatShowHint()
        {
            CheatShowHint = !CheatShowHint;
        }

        public void ToggleCheatEventSeatCooldown()
        {
            CheatEventSeatCooldown = !CheatEventSeatCooldown;
        }

        public void ToggleCheatTriggerEventId()
        {
            List<int> idList = TriggerEventList.Select(x=>x.TriggerEventId).OrderBy(x=>x).ToList();
            int index = idList.IndexOf(CheatTriggerEventId);
            CheatTriggerEventId = index + 1 < idList.Count ? idList[index + 1] : 0;
        }
        #endregion

        #region ChefChallenge
        [Preload]
        public List<ChefChallengeRecipe> ChefChallengeRecipeList {
            get{
                if (_ChefChallengeRecipeList == null)
                    _ChefChallengeRecipeList = ChefChallengeRecipeDao.GetAll().ToList();

                return _ChefChallengeRecipeList;
            }
        }
        private List<ChefChallengeRecipe> _ChefChallengeRecipeList;

        /// <summary>
        /// One row per slot; ChefChallengeRecipe is that slot's challenge at the diner level (null
        /// when the level has none for it), Recipe the recipe cooked for it.
        /// </summary>
        [Preload]
        public List<UserChefChallengeRecipe> UserChefChallengeRecipeList {
            get{
                if (_UserChefChallengeRecipeList == null)
                {
                    _UserChefChallengeRecipeList = UserChefChallengeRecipeDao.GetAll().OrderBy(x=>x.Slot).ToList();
                    foreach (UserChefChallengeRecipe userChefChallengeRecipe in _UserChefChallengeRecipeList)
                    {
                        userChefChallengeRecipe.ChefChallengeRecipe = GetChefChallengeRecipe(userChefChallengeRecipe.Slot);
                        userChefChallengeRecipe.Recipe = userChefChallengeRecipe.RecipeId == 0 ? null : GetRecipe(userChefChallengeRecipe.RecipeId);
                    }
                }

                return _UserChefChallengeRecipeList;
            }
        }
        private List<UserChefChallengeRecipe> _UserChefChallengeRecipeList;

        private ChefChallengeRecipe GetChefChallengeRecipe(int slot)
        {
            return ChefChallengeRecipeList.FirstOrDefault(x=>x.DinerLevel == UserData.DinerLevel && x.Slot == slot);
        }

        public void InitUserChefChallengeRecipe()
        {
            foreach (ChefChallengeRecipe chefChallengeRecipe in ChefChallengeRecipeList.Where(x=>x.DinerLevel == UserData.DinerLevel))
            {
                if (!UserChefChallengeRecipeList.Any(x=>x.Slot == chefChallengeRecipe.Slot))
                {
                    UserChefChallengeRecipe userChefChallengeRecipe = new UserChefChallengeRecipe
                    {
                        Slot = chefChallengeRecipe.Slot,
                        ChefChallengeRecipe = chefChallengeRecipe,
                    };
                    UserChefChallengeRecipeDao.Create(userChefChallengeRecipe);
                    UserChefChallengeRecipeList.Add(userChefChallengeRecipe);
                }
            }
        }

        public bool CanCompleteChefChallenge()
        {
            List<UserChefChallengeRecipe> slotList = UserChefChallengeRecipeList.Where(x=>x.ChefChallengeRecipe != null).ToList();
            return slotList.Count > 0 && slotList.All(x=>x.Completed);
        }

        /// <summary>
        /// Does nothing at the last level. Otherwise raises the level, marks what it unlocks new
        /// (customizations, tools, skills), gives the chef challenge slots the new level's
        /// challenges, the event slots the new level's quest and the gachas their new maximum energy.
        /// </summary>
        public void DinerLevelUp()
        {
            if (UserData.NextDinerLevel == null)
                return;

            UserData.DinerLevel = UserData.NextDinerLevel.Level;
            UpdateDinerLevel();
            UserData.ShowDinerLevelUp = true;
            UserDataDao.Save(UserData);

            foreach (UserCustomization userCustomization in UserCustomizationDict.Values.Where(x=>x.Customization.UnlockDinerLevel == UserData.DinerLevel))
            {
                userCustomization.IsNew = true;
                UserCustomizationDao.Save(userCustomization);
            }
            foreach (UserTool userTool in UserToolDict.Values.Where(x=>x.Tool.UnlockDinerLevel == UserData.DinerLevel))
            {
                userTool.IsNew = true;
                UserToolDao.Save(userTool);
            }
            foreach (UserPlayerSkill userPlayerSkill in UserPlayerSkillDict.Values.Where(x=>x.PlayerSkill.UnlockDinerLevel == UserData.DinerLevel))
            {
                userPlayerSkill.IsNew = true;
                UserPlayerSkillDao.Save(userPlayerSkill);
            }

            foreach (UserChefChallengeRecipe userChefChallengeRecipe in UserChefChallengeRecipeList)
            {
                userChefChallengeRecipe.ChefChallengeRecipe = GetChefChallengeRecipe(userChefChallengeRecipe.Slot);
                userChefChallengeRecipe.RecipeId = 0;
                userChefChallengeRecipe.Recipe = null;
                userChefChallengeRecipe.Shiny = false;
                userChefChallengeRecipe.Completed = false;
                userChefChallengeRecipe.Served = false;
                userChefChallengeRecipe.ServedStep = 0;
                UserChefChallengeRecipeDao.Save(userChefChallengeRecipe);
            }
            InitUserChefChallengeRecipe();
            InitUserEventChallengeRecipe();

            UpdateShopGachaMaxEnergy();
        }
        #endregion

        #region TriggerEvent
        [Preload]
        public List<TriggerEvent> TriggerEventList {
            get{
                if (_TriggerEventList == null)
                    _TriggerEventList = TriggerEventDao.GetAll().ToList();

                return _TriggerEventList;
            }
        }
        private List<TriggerEvent> _TriggerEventList;

        public TriggerEvent GetTriggerEvent(int triggerEventId)
        {
            return TriggerEventList.FirstOrDefault(x=>x.TriggerEventId == triggerEventId);
        }

        /// <summary>
        /// False for no event (null) or a diner level outside its range.
        /// </summary>
        public bool CanTriggerEvent(TriggerEvent triggerEvent)
        {
            return triggerEvent != null && triggerEvent.StartDinerLevel <= UserData.DinerLevel && UserData.DinerLevel <= triggerEvent.EndDinerLevel;
        }

        [Preload]
        public List<TriggerEventScene> TriggerEventSceneList {
            get{
                if (_TriggerEventSceneList == null)
                    _TriggerEventSceneList = TriggerEventSceneDao.GetAll().ToList();

                return _TriggerEventSceneList;
            }
        }
        private List<TriggerEventScene> _TriggerEventSceneList;

        public List<TriggerEventScene> GetTriggerEventSceneList(int triggerEventId)
        {
            return TriggerEventSceneList.Where(x=>x.TriggerEventId == triggerEventId).ToList();
        }

        [Preload]
        public List<TriggerEventText> TriggerEventTextList {
            get{
                if (_TriggerEventTextList == null)
                    _TriggerEventTextList = TriggerEventTextDao.GetAll().ToList();

                return _TriggerEventTextList;
            }
        }
        private List<TriggerEventText> _TriggerEventTextList;

        /// <summary>
        /// The text of that type for the trigger event in the player's language; "" when missing.
        /// </summary>
        public string GetTriggerEventText(int triggerEventId, string triggerEventTextType)
        {
            TriggerEventText text = TriggerEventTextList.FirstOrDefault(x=>x.TriggerEventId == triggerEventId && x.TriggerEventTextType == triggerEventTextType);
            return text == null ? string.Empty : GetLanguageText(text.TextEN, text.TextZHTW, text.TextZHCN, text.TextFR, text.TextJP, text.TextKR, text.TextTH);
        }
        #endregion

        #region FoodQuiz
        [Preload]
        public List<FoodQuizConfig> FoodQuizConfigList {
            get{
                if (_FoodQuizConfigList == null)
                    _FoodQuizConfigList = FoodQuizConfigDao.GetAll().ToList();

                return _FoodQuizConfigList;
            }
        }
        private List<FoodQuizConfig> _FoodQuizConfigList;

        /// <summary>
        /// The current NPC is there now (its appear time is over) and the diner level has a
        /// FoodQuizConfig row.
        /// </summary>
        public bool CanStartFoodQuiz()
        {
            return UserData.CurrentNpc != null && UserData.NpcAppearRemainTime == 0 && FoodQuizConfigList.Any(x=>x.DinerLevel == UserData.DinerLevel);
        }
        #endregion

        #region UserFBInviteReward
        [Preload]
        public List<FBInviteReward> FBInviteRewardList {
            get{
                if (_FBInviteRewardList == null)
                    _FBInviteRewardList = FBInviteRewardDao.GetAll().ToList();

                return _FBInviteRewardList;
            }
        }
        private List<FBInviteReward> _FBInviteRewardList;

        /// <summary>
        /// InviteState: 0 not reached, 1 claimable, 2 claimed.
        /// </summary>
        [Preload]
        public Dictionary<int, UserFBInviteReward> UserFBInviteRewardDict {
            get{
                if (_UserFBInviteRewardDict == null)
                {
                    _UserFBInviteRewardDict = UserFBInviteRewardDao.GetAll().ToDictionary(x=>x.FBInviteRewardId);
                    foreach (UserFBInviteReward userFBInviteReward in _UserFBInviteRewardDict.Values)
                    {
                        userFBInviteReward.FBInviteReward = FBInviteRewardList.FirstOrDefault(x=>x.FBInviteRewardId == userFBInviteReward.FBInviteRewardId);
                    }
                }

                return _UserFBInviteRewardDict;
            }
        }
        private Dictionary<int, UserFBInviteReward> _UserFBInviteRewardDict;

        public void InitUserFBInviteReward()
        {
            foreach (FBInviteReward fbInviteReward in FBInviteRewardList)
            {
                if (!UserFBInviteRewardDict.ContainsKey(fbInviteReward.FBInviteRewardId))
                {
                    UserFBInviteReward userFBInviteReward = new UserFBInviteReward
                    {
                        FBInviteRewardId = fbInviteReward.FBInviteRewardId,
                        InviteState = 0,
                        FBInviteReward = fbInviteReward,
                    };
                    UserFBInviteRewardDao.Create(userFBInviteReward);
                    UserFBInviteRewardDict.Add(fbInviteReward.FBInviteRewardId, userFBInviteReward);
                }
            }
        }

        /// <summary>
        /// Tiers whose RequireCount the accepted invites reach become claimable and set HasFBReward.
        /// </summary>
        public void CheckUpdateFBInviteReward(int inviteCount)
        {
            foreach (UserFBInviteReward userFBInviteReward in UserFBInviteRewardDict.Values.Where(x=>x.InviteState == 0 && x.FBInviteReward.RequireCount <= inviteCount))
            {
                userFBInviteReward.InviteState = 1;
                UserFBInviteRewardDao.Save(userFBInviteReward);
                UserData.HasFBReward = true;
            }
            UserDataDao.Save(UserData);
        }
        #endregion
    }
}
