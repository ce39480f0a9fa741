using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Melsatra;
using Melsatra.AdsService;
using QUARENEX.Managers;
using QUARENEX.Models;
using QUARENEX.Services;
using SQLite;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace QUARENEX.Controllers
{
    /// <summary>
    /// The component Unity starts on the scene object named "ProjectRoot". It opens the save,
    /// registers the services, prepares the player's rows and hands over to ViewManager; then it
    /// passes the back key on and counts the save's timers down once a second.
    /// </summary>
    public class ProjectRoot : MonoBehaviour
    {
        public ViewManager ViewManager;
        public SoundManager SoundManager;

        private UserService _userService;
        private float _timerCountdown = 1f;

        private static string DatabasePath
        {
            get { return Path.Combine(Application.persistentDataPath, "quarenex.db"); }
        }

        public void Start()
        {
            ViewManager.InitLoadingScreen();

            bool newSave = !File.Exists(DatabasePath);
            OpenDatabase(newSave);

            _userService = new UserService();
            IAPService iapService = new IAPService();
            iapService.PurchaseCompleted += _userService.OnPurchaseCompleted;
            SC.Register(_userService);
            SC.Register(ViewManager);
            SC.Register(SoundManager);
            SC.Register(iapService);
            SC.Register<IAdsService>(new AdsService());
            SC.Register(new SocialService());
            SC.Register(new QUARENEXFacebookService());

            // Every [Preload] property is read once here, so the master data is loaded at start.
            foreach (PropertyInfo property in typeof(UserService).GetProperties().Where(x => x.IsDefined(typeof(PreloadAttribute))))
            {
                property.GetValue(_userService);
            }
            InitUserRows();

            if (Debug.isDebugBuild)
            {
                _userService.CheckEventQuest();
                _userService.CheckEventPack();
                _userService.CheckStarterPack();
                _userService.CheckReward();
                _userService.CheckChefChallenge();
            }

            ViewManager.ShowSpawnPoolParentViews();

            string currentVersion = ProjectApplicationDetails.CurrentDetails.ApplicationVersion;
            string previousVersion = !newSave && PlayerPrefs.HasKey("quarenex_app_version") ? PlayerPrefs.GetString("quarenex_app_version") : currentVersion;
            ViewManager.Init(previousVersion, previousVersion.Split('.').Select(x => int.Parse(x)).ToList());
            _userService.CommitUnitOfWork();
        }

        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ViewManager.OnBackButtonClick();
            }

            _timerCountdown -= Time.deltaTime;
            while (_timerCountdown <= 0f)
            {
                _timerCountdown += 1f;
                _userService.UpdateTimers();
            }
        }

        public void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                _userService.CommitDatabase();
            }
        }

        public void OnApplicationQuit()
        {
            _userService.CommitDatabase();
        }

        /// <summary>
        /// Deletes the save and PlayerPrefs, then starts the scene again on a new save.
        /// </summary>
        public void ResetGame()
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Close();
            File.Delete(DatabasePath);
            PlayerPrefs.DeleteAll();
            SceneManager.LoadScene("Main");
        }

        /// <summary>
        /// Every table is created from its row class; a new save gets the master data of
        /// StreamingAssets/master.sql, one statement a line. The writes that follow run inside an
        /// open transaction (the unit of work) that UserService commits.
        /// </summary>
        private static void OpenDatabase(bool newSave)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            SQLiteConnection connection = new SQLiteConnection(DatabasePath);
            foreach (Type rowType in typeof(ProjectRoot).Assembly.GetTypes().Where(x => x.Namespace == "QUARENEX.Models.DB" && x.IsPublic))
            {
                connection.CreateTable(rowType);
            }
            if (newSave)
            {
                connection.RunInTransaction(() =>
                {
                    foreach (string line in File.ReadLines(Path.Combine(Application.streamingAssetsPath, "master.sql")).Where(x => x.StartsWith("INSERT")))
                    {
                        connection.Execute(line);
                    }
                });
            }
            connection.BeginTransaction();
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection = connection;
        }

        private void InitUserRows()
        {
            // The running event comes first (it also draws the event slots): the shop slots drawn
            // below depend on it.
            _userService.UpdateServerEvent();
            _userService.InitUserPlayerSkill();
            _userService.InitUserFirstOpen();
            _userService.InitUserAchievement();
            _userService.InitUserIngredient();
            _userService.InitUserCustomization();
            _userService.InitUserTool();
            _userService.InitUserBuff();
            _userService.InitUserRecipe();
            _userService.InitUserTutorial();
            _userService.InitUserShopSlot();
            _userService.InitUserShopGacha();
            _userService.InitUserStoreProduct();
            _userService.InitUserChefChallengeRecipe();
            _userService.InitUserFBInviteReward();
        }
    }
}
