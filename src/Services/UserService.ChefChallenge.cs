/*
 * Manages the chef challenge: a cached table of challenge recipes per diner level and slot, plus
 * the player's per-slot rows linked to the current level's entry and to the cooked recipe.
 * InitUserChefChallengeRecipe adds rows for missing slots. CanCompleteChefChallenge checks the
 * slots that have a challenge. DinerLevelUp advances the level, resets every slot and then adds
 * new ones. Links depend on UserData.DinerLevel at the moment they are made.
 */
using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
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
                    // Sorting by Slot orders the list as loaded; rows added later by
                    // InitUserChefChallengeRecipe are appended at the end. A RecipeId of 0 means
                    // nothing has been cooked yet.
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
            // Null when the level has no challenge for the slot; if several rows match, the first
            // in table order wins.
            return ChefChallengeRecipeList.FirstOrDefault(x=>x.DinerLevel == UserData.DinerLevel && x.Slot == slot);
        }

        public void InitUserChefChallengeRecipe()
        {
            foreach (ChefChallengeRecipe chefChallengeRecipe in ChefChallengeRecipeList.Where(x=>x.DinerLevel == UserData.DinerLevel))
            {
                // Only slots without any row get one and existing rows keep their state. Example:
                // the level has slots 1 to 3 and rows exist for 1 and 2, so only slot 3 is
                // created.
                if (!UserChefChallengeRecipeList.Any(x=>x.Slot == chefChallengeRecipe.Slot))
                {
                    UserChefChallengeRecipe userChefChallengeRecipe = new UserChefChallengeRecipe
                    {
                        Slot = chefChallengeRecipe.Slot,
                        ChefChallengeRecipe = chefChallengeRecipe,
                    };
                    // Created in storage before it enters the cached list, so a failing insert
                    // leaves the list unchanged.
                    UserChefChallengeRecipeDao.Create(userChefChallengeRecipe);
                    UserChefChallengeRecipeList.Add(userChefChallengeRecipe);
                }
            }
        }

        public bool CanCompleteChefChallenge()
        {
            List<UserChefChallengeRecipe> slotList = UserChefChallengeRecipeList.Where(x=>x.ChefChallengeRecipe != null).ToList();
            // Slots whose challenge is null do not count. Example: slot 1 completed and slot 2
            // without a challenge gives true; if no slot has a challenge, the result is false.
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

            // The level must be set first, because the IsNew filters below and
            // GetChefChallengeRecipe in the reset loop compare against UserData.DinerLevel.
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

            // Every slot is reset, including one whose new challenge is null, so no recipe, shiny,
            // served or completed state carries over between levels.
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
            // Runs after the reset, so slots that are new at this level get rows; existing ones
            // were already relinked above.
            InitUserChefChallengeRecipe();
            InitUserEventChallengeRecipe();

            UpdateShopGachaMaxEnergy();
        }
        #endregion
    }
}
