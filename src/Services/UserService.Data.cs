/*
 * Keeps the player's save row and the static level, config and achievement tables in memory. Each
 * table is loaded from its DAO on the first read of its property and then kept in a private field.
 * The UserData getter loads or creates the single save row, then links its diner level, inventory
 * level and NPC rows, so the level tables are read at that point. Mutators change the cached
 * objects and save them through their DAO right away, while CommitUnitOfWork closes the open
 * transaction and opens a new one.
 */
using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region UserData
        /// <summary>
        /// Ordered by Level ascending, but the helpers below look rows up by Level value rather
        /// than by index, so a gap in the numbering only makes a lookup return null.
        /// </summary>
        [Preload]
        public List<DinerLevel> DinerLevelList {
            get{
                if (_DinerLevelList == null)
                    _DinerLevelList = DinerLevelDao.GetAll().OrderBy(x=>x.Level).ToList();

                return _DinerLevelList;
            }
        }
        private List<DinerLevel> _DinerLevelList;

        [Preload]
        public List<InventoryLevel> InventoryLevelList {
            get{
                if (_InventoryLevelList == null)
                    _InventoryLevelList = InventoryLevelDao.GetAll().OrderBy(x=>x.Level).ToList();

                return _InventoryLevelList;
            }
        }
        private List<InventoryLevel> _InventoryLevelList;

        /// <summary>
        /// ToDictionary throws on a second row with the same ConfigName, so config names must be
        /// unique for the first read to succeed.
        /// </summary>
        [Preload]
        public Dictionary<string, GeneralConfig> GeneralConfigDict {
            get{
                if (_GeneralConfigDict == null)
                    _GeneralConfigDict = GeneralConfigDao.GetAll().ToDictionary(x=>x.ConfigName);

                return _GeneralConfigDict;
            }
        }
        private Dictionary<string, GeneralConfig> _GeneralConfigDict;

        /// <summary>
        /// Missing configs read as 0.
        /// </summary>
        public float GetGeneralConfig(string configName)
        {
            // ConfigValue is a float, and the int casts in these files truncate it, so 2.9 becomes
            // 2.
            return GeneralConfigDict.ContainsKey(configName) ? GeneralConfigDict[configName].ConfigValue : 0;
        }

        [Preload]
        public UserData UserData {
            get{
                if (_UserData == null)
                {
                    // Only the first row is used; a new save starts at level 1 with the starting
                    // currencies of the general config and the daily bonus ready.
                    _UserData = UserDataDao.GetAll().FirstOrDefault();
                    // Reached only when the table is empty; the new row is written with Create
                    // before its level and NPC rows are linked below.
                    if (_UserData == null)
                    {
                        _UserData = new UserData
                        {
                            DinerLevel = 1,
                            InventoryLevel = 1,
                            UserCoin = (int)GetGeneralConfig("StartCoin"),
                            UserGem = (int)GetGeneralConfig("StartGem"),
                            UserCash = (int)GetGeneralConfig("StartCash"),
                            UserMagicPowder = (int)GetGeneralConfig("StartMagicPowder"),
                            HasDailyBonus = true,
                        };
                        UserDataDao.Create(_UserData);
                    }
                    // Runs for loaded and new rows alike. Both helpers use the field, which is
                    // already set here. UpdateInventoryLevel gets the row's own level, so
                    // InventoryLevel keeps its value while its Current and Next rows are filled
                    // in.
                    UpdateDinerLevel();
                    UpdateInventoryLevel(_UserData.InventoryLevel);
                    _UserData.CurrentNpc = GetNpc(_UserData.CurrentNpcId);
                }

                return _UserData;
            }
        }
        private UserData _UserData;

        /// <summary>
        /// Current/NextDinerLevel follow UserData.DinerLevel; Next is null past the last level.
        /// </summary>
        private void UpdateDinerLevel()
        {
            // A DinerLevel with no matching row leaves CurrentDinerLevel null; with levels 1 to
            // 10, level 10 gives Current 10 and Next null.
            _UserData.CurrentDinerLevel = DinerLevelList.FirstOrDefault(x=>x.Level == _UserData.DinerLevel);
            _UserData.NextDinerLevel = DinerLevelList.FirstOrDefault(x=>x.Level == _UserData.DinerLevel + 1);
        }

        /// <summary>
        /// Sets the level rows before InventoryLevel, so its PropertyChanged handlers already see
        /// the new rows; Next is null past the last level. Does not save.
        /// </summary>
        private void UpdateInventoryLevel(int inventoryLevel)
        {
            _UserData.CurrentInventoryLevel = InventoryLevelList.FirstOrDefault(x=>x.Level == inventoryLevel);
            _UserData.NextInventoryLevel = InventoryLevelList.FirstOrDefault(x=>x.Level == inventoryLevel + 1);
            _UserData.InventoryLevel = inventoryLevel;
        }

        public void UpdatePlayer(string name, string gender)
        {
            UserData.Name = name;
            UserData.Gender = gender;
            UserDataDao.Save(UserData);
        }

        public void UpdateShowRateUsPanel(bool show)
        {
            UserData.ShowRateUsPanel = show;
            UserDataDao.Save(UserData);
        }

        /// <summary>
        /// Commits the open transaction (the unit of work) and opens the next one.
        /// </summary>
        public void CommitUnitOfWork()
        {
            // Commit runs only when a transaction is open, so the first call only opens one;
            // BeginTransaction runs every time, so a transaction is open again when the method
            // returns.
            var connection = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection;
            if (connection.IsInTransaction)
                connection.Commit();
            connection.BeginTransaction();
        }

        /// <summary>
        /// The save uses SQLite's default rollback journal, so a commit is already durable.
        /// </summary>
        public void CommitDatabase()
        {
            CommitUnitOfWork();
        }
        #endregion

        #region UserAchievement
        /// <summary>
        /// Kept in table order; InitUserAchievement sorts by Level itself.
        /// </summary>
        [Preload]
        public List<Achievement> AchievementList {
            get{
                if (_AchievementList == null)
                    _AchievementList = AchievementDao.GetAll().ToList();

                return _AchievementList;
            }
        }
        private List<Achievement> _AchievementList;

        [Preload]
        public Dictionary<string, UserAchievement> UserAchievementDict {
            get{
                if (_UserAchievementDict == null)
                {
                    // Keyed by AchievementType, so a second row of the same type throws on the
                    // first read. Each row is linked to the Achievement of its type and current
                    // Level, or to null when the table has no such level.
                    _UserAchievementDict = UserAchievementDao.GetAll().ToDictionary(x=>x.AchievementType);
                    foreach (UserAchievement userAchievement in _UserAchievementDict.Values)
                    {
                        userAchievement.Achievement = AchievementList.FirstOrDefault(x=>x.AchievementType == userAchievement.AchievementType && x.Level == userAchievement.Level);
                    }
                }

                return _UserAchievementDict;
            }
        }
        private Dictionary<string, UserAchievement> _UserAchievementDict;

        /// <summary>
        /// Creates one row per achievement type, at the type's lowest level with amount 0.
        /// Existing rows are left untouched.
        /// </summary>
        public void InitUserAchievement()
        {
            // OrderBy is stable and GroupBy keeps source order inside each group, so First is the
            // lowest level of each type; a type listed with levels 3, 1, 2 starts at level 1.
            foreach (Achievement achievement in AchievementList.OrderBy(x=>x.Level).GroupBy(x=>x.AchievementType).Select(x=>x.First()))
            {
                if (!UserAchievementDict.ContainsKey(achievement.AchievementType))
                {
                    UserAchievement userAchievement = new UserAchievement
                    {
                        AchievementId = achievement.AchievementId,
                        AchievementType = achievement.AchievementType,
                        Level = achievement.Level,
                        Amount = 0,
                    };
                    userAchievement.Achievement = achievement;

                    UserAchievementDao.Create(userAchievement);

                    UserAchievementDict.Add(achievement.AchievementType, userAchievement);
                }
            }
        }

        public void UpdateAchievementAmount(string achievementType, int amount)
        {
            if (UserAchievementDict.ContainsKey(achievementType))
            {
                // Only Amount changes; Level and the linked Achievement stay as they are, and an
                // unknown type is ignored without a save.
                UserAchievementDict[achievementType].Amount += amount;
                UserAchievementDao.Save(UserAchievementDict[achievementType]);
            }
        }
        #endregion
    }
}
