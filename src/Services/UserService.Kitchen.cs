/*
 * Caches the kitchen tables (tools, buffs, tags, tag groups, recipes and rating rows) and the
 * player's tool, buff and recipe rows, each found by id and linked to its table row on load. The
 * Init methods create a row for every table entry the save lacks. Starting values come from the
 * entry and, for recipes, also from UserData's diner level. Each new row is written through its
 * DAO and added to the cached collection. Player recipe rows get their tags and rating rows
 * through UpdateUserRecipe, which reads the tag group, tag and rating tables.
 */
using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region Tool
        /// <summary>
        /// ToDictionary throws if two tools share a ToolId; the same holds for the other
        /// dictionaries below and their keys.
        /// </summary>
        [Preload]
        public Dictionary<int, Tool> ToolDict {
            get{
                if (_ToolDict == null)
                    _ToolDict = ToolDao.GetAll().ToDictionary(x=>x.ToolId);

                return _ToolDict;
            }
        }
        private Dictionary<int, Tool> _ToolDict;

        public Tool GetTool(int toolId)
        {
            // Returns null for an unknown id instead of throwing KeyNotFoundException; the other
            // dictionary-backed Get methods here do the same.
            return ToolDict.ContainsKey(toolId) ? ToolDict[toolId] : null;
        }

        /// <summary>
        /// The base tool of the type: lowest Rarity, then lowest Order.
        /// </summary>
        public Tool GetTool(string toolType)
        {
            // Example: tools of the type at (Rarity 1, Order 4), (Rarity 1, Order 2) and (Rarity
            // 2, Order 1) give the Rarity 1, Order 2 tool.
            return ToolDict.Values.Where(x=>x.ToolType == toolType).OrderBy(x=>x.Rarity).ThenBy(x=>x.Order).FirstOrDefault();
        }

        public Tool GetTool(string toolType, int rarity)
        {
            // First match in dictionary enumeration order; null when none matches.
            return ToolDict.Values.FirstOrDefault(x=>x.ToolType == toolType && x.Rarity == rarity);
        }

        [Preload]
        public Dictionary<int, UserTool> UserToolDict {
            get{
                if (_UserToolDict == null)
                {
                    _UserToolDict = UserToolDao.GetAll().ToDictionary(x=>x.ToolId);
                    foreach (UserTool userTool in _UserToolDict.Values)
                    {
                        // A ToolId missing from the tool table leaves Tool null.
                        userTool.Tool = GetTool(userTool.ToolId);
                    }
                }

                return _UserToolDict;
            }
        }
        private Dictionary<int, UserTool> _UserToolDict;

        public UserTool GetUserTool(int toolId)
        {
            return UserToolDict.ContainsKey(toolId) ? UserToolDict[toolId] : null;
        }

        /// <summary>
        /// Creates the missing rows: a free tool (see IsFreeUnlockType) of diner level 1 starts
        /// unlocked, the ones unlocked above diner level 1 flagged new.
        /// </summary>
        public void InitUserTool()
        {
            foreach (Tool tool in ToolDict.Values)
            {
                if (!UserToolDict.ContainsKey(tool.ToolId))
                {
                    // Example: a free tool at diner level 1 starts unlocked and not new. A tool
                    // with UnlockDinerLevel 3 starts locked and new whatever its unlock type. A
                    // non-free tool at level 1 starts locked and not new.
                    UserTool userTool = new UserTool
                    {
                        ToolId = tool.ToolId,
                        IsUnlocked = IsFreeUnlockType(tool.UnlockType) && tool.UnlockDinerLevel <= 1,
                        IsNew = tool.UnlockDinerLevel > 1,
                    };
                    userTool.Tool = tool;

                    UserToolDao.Create(userTool);

                    UserToolDict.Add(tool.ToolId, userTool);
                }
            }
        }

        /// <summary>
        /// markNew sets IsNew, as for UnlockUserCustomization.
        /// </summary>
        public void UnlockUserTool(UserTool userTool, bool markNew)
        {
            userTool.IsUnlocked = true;
            userTool.IsNew = markNew;
            UserToolDao.Save(userTool);
        }

        public bool HasUnlockedTool(string toolType)
        {
            // Any unlocked tool of the type counts, whatever its rarity; every row needs its
            // linked Tool, because the filter reads Tool.ToolType.
            return UserToolDict.Values.Any(x=>x.IsUnlocked && x.Tool.ToolType == toolType);
        }
        #endregion

        #region Buff
        [Preload]
        public List<Buff> BuffList {
            get{
                if (_BuffList == null)
                    _BuffList = BuffDao.GetAll().ToList();

                return _BuffList;
            }
        }
        private List<Buff> _BuffList;

        public Buff GetBuff(int buffId)
        {
            return BuffList.FirstOrDefault(x=>x.BuffId == buffId);
        }

        [Preload]
        public Dictionary<int, UserBuff> UserBuffDict {
            get{
                if (_UserBuffDict == null)
                {
                    _UserBuffDict = UserBuffDao.GetAll().ToDictionary(x=>x.BuffId);
                    foreach (UserBuff userBuff in _UserBuffDict.Values)
                    {
                        userBuff.Buff = GetBuff(userBuff.BuffId);
                    }
                }

                return _UserBuffDict;
            }
        }
        private Dictionary<int, UserBuff> _UserBuffDict;

        public UserBuff GetUserBuff(int buffId)
        {
            return UserBuffDict.ContainsKey(buffId) ? UserBuffDict[buffId] : null;
        }

        /// <summary>
        /// Creates an inactive row (RemainTime 0) with the buff's amount for every buff the player lacks.
        /// </summary>
        public void InitUserBuff()
        {
            foreach (Buff buff in BuffList)
            {
                if (!UserBuffDict.ContainsKey(buff.BuffId))
                {
                    // BuffAmount is copied from the buff only when the row is created; rows
                    // already in the save keep their stored amount.
                    UserBuff userBuff = new UserBuff
                    {
                        BuffId = buff.BuffId,
                        BuffAmount = buff.Amount,
                        RemainTime = 0,
                    };
                    userBuff.Buff = buff;

                    UserBuffDao.Create(userBuff);

                    UserBuffDict.Add(buff.BuffId, userBuff);
                }
            }
        }
        #endregion

        #region Tag
        [Preload]
        public Dictionary<int, Tag> TagDict {
            get{
                if (_TagDict == null)
                    _TagDict = TagDao.GetAll().ToDictionary(x=>x.TagId);

                return _TagDict;
            }
        }
        private Dictionary<int, Tag> _TagDict;

        public Tag GetTag(int tagId)
        {
            return TagDict.ContainsKey(tagId) ? TagDict[tagId] : null;
        }

        [Preload]
        public Dictionary<int, TagGroupConfig> TagGroupConfigDict {
            get{
                // Keyed by TagGroup, the number a recipe stores in Recipe.TagGroup.
                if (_TagGroupConfigDict == null)
                    _TagGroupConfigDict = TagGroupConfigDao.GetAll().ToDictionary(x=>x.TagGroup);

                return _TagGroupConfigDict;
            }
        }
        private Dictionary<int, TagGroupConfig> _TagGroupConfigDict;
        #endregion

        #region Recipe
        [Preload]
        public Dictionary<int, Recipe> RecipeDict {
            get{
                if (_RecipeDict == null)
                    _RecipeDict = RecipeDao.GetAll().ToDictionary(x=>x.RecipeId);

                return _RecipeDict;
            }
        }
        private Dictionary<int, Recipe> _RecipeDict;

        public Recipe GetRecipe(int recipeId)
        {
            return RecipeDict.ContainsKey(recipeId) ? RecipeDict[recipeId] : null;
        }

        [Preload]
        public List<RecipeRating> RecipeRatingList {
            get{
                if (_RecipeRatingList == null)
                    _RecipeRatingList = RecipeRatingDao.GetAll().ToList();

                return _RecipeRatingList;
            }
        }
        private List<RecipeRating> _RecipeRatingList;

        public RecipeRating GetRecipeRating(int rating)
        {
            // First row with that rating; past the last rating it gives null, which
            // UpdateUserRecipe stores as NextRecipeRating at the top.
            return RecipeRatingList.FirstOrDefault(x=>x.Rating == rating);
        }

        [Preload]
        public Dictionary<int, UserRecipe> UserRecipeDict {
            get{
                if (_UserRecipeDict == null)
                {
                    _UserRecipeDict = UserRecipeDao.GetAll().ToDictionary(x=>x.RecipeId);
                    foreach (UserRecipe userRecipe in _UserRecipeDict.Values)
                    {
                        // Reads RecipeDict, TagGroupConfigDict, TagDict and RecipeRatingList,
                        // which load here through their getters if they have not been read yet.
                        UpdateUserRecipe(userRecipe);
                    }
                }

                return _UserRecipeDict;
            }
        }
        private Dictionary<int, UserRecipe> _UserRecipeDict;

        public UserRecipe GetUserRecipe(int recipeId)
        {
            return UserRecipeDict.ContainsKey(recipeId) ? UserRecipeDict[recipeId] : null;
        }

        /// <summary>
        /// Links the recipe, its tags (TagId1..3 of its TagGroup; 0 is no tag) and its current and
        /// next rating rows.
        /// </summary>
        private void UpdateUserRecipe(UserRecipe userRecipe)
        {
            userRecipe.Recipe = GetRecipe(userRecipe.RecipeId);
            // A missing recipe or an unknown tag group leaves the tag list empty, not null.
            TagGroupConfig tagGroup = userRecipe.Recipe != null && TagGroupConfigDict.ContainsKey(userRecipe.Recipe.TagGroup) ? TagGroupConfigDict[userRecipe.Recipe.TagGroup] : null;
            // Ids without a Tag row are dropped, and the order follows TagId1 to TagId3; ids 4, 0
            // and 9 give tags 4 and 9 when no tag has id 0.
            userRecipe.TagList = tagGroup == null ? new List<Tag>() : new[] { tagGroup.TagId1, tagGroup.TagId2, tagGroup.TagId3 }.Select(x=>GetTag(x)).Where(x=>x != null).ToList();
            userRecipe.CurrentRecipeRating = GetRecipeRating(userRecipe.Rating);
            // Rating 0 of a locked recipe gives a current row only if the rating table has a row
            // 0; NextRecipeRating is null at the top rating.
            userRecipe.NextRecipeRating = GetRecipeRating(userRecipe.Rating + 1);
        }

        /// <summary>
        /// Creates a row for every recipe the player lacks: a non-event recipe of the diner level
        /// starts unlocked at rating 1, as a level-up unlocks it (OptionPanelView's level cheat);
        /// any other starts locked at rating 0.
        /// </summary>
        public void InitUserRecipe()
        {
            foreach (Recipe recipe in RecipeDict.Values)
            {
                if (!UserRecipeDict.ContainsKey(recipe.RecipeId))
                {
                    // Example: at diner level 3, a non-event recipe unlocking at 2 starts unlocked
                    // with rating 1, while one with a non-zero EventId or one unlocking at 4
                    // starts locked.
                    bool unlocked = recipe.UnlockDinerLevel <= UserData.DinerLevel && recipe.EventId == 0;
                    // FV starts at the RequireFV of rating 1, so GetRecipeRating(1) must return a
                    // row whenever a recipe starts unlocked.
                    UserRecipe userRecipe = new UserRecipe
                    {
                        RecipeId = recipe.RecipeId,
                        IsUnlocked = unlocked,
                        Rating = unlocked ? 1 : 0,
                        FV = unlocked ? GetRecipeRating(1).RequireFV : 0,
                        ShowHint = false,
                    };
                    // The links are set before Create, so the row is complete when it is added to
                    // the cache.
                    UpdateUserRecipe(userRecipe);

                    UserRecipeDao.Create(userRecipe);

                    UserRecipeDict.Add(recipe.RecipeId, userRecipe);
                }
            }
        }
        #endregion
    }
}
