/*
 * Tests for the start flow, the back key, loading texts and reading saved data back after a
 * restart. Each test starts a new Game, and several quit through Root.OnApplicationQuit and then
 * Restart to act like a second launch. Preferences such as the saved app version and the language
 * steer what the restarted game shows. The Back helper presses Escape and runs half a second so
 * that each press is handled before the asserts.
 */
using System.Linq;
using QUARENEX.Models;
using UnityEngine;
using Xunit;

namespace QUARENEX.Tests
{
    /// <summary>
    /// Start, back key, loading texts and data access.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void NewSaveShowsCreatePlayerWithTheHudAndWritesTheVersion()
        {
            using (Game game = new Game())
            {
                // A new save opens the create-player panel with the HUD active and stores the
                // current app version in preferences.
                Assert.True(game.View.CreatePlayerPanelView.IsShowing());
                Assert.True(game.View.HUDView.gameObject.activeSelf);
                Assert.Equal(ProjectApplicationDetails.CurrentDetails.ApplicationVersion, PlayerPrefs.GetString("quarenex_app_version"));
            }
        }

        [Fact]
        public void SecondStartWithANameShowsWhatsNewAndNoCreatePlayerAndAnUpdateSetsRateUs()
        {
            using (Game game = new Game())
            {
                // Naming the player before the restart keeps the create-player panel from showing
                // again.
                game.User.UpdatePlayer("Mia", "Female");
                game.Root.OnApplicationQuit();
                game.Restart();
                Assert.False(game.View.CreatePlayerPanelView.IsShowing());
                Assert.True(game.View.WhatsNewPanelView.gameObject.activeSelf);
                Assert.False(game.User.UserData.ShowRateUsPanel);
                // A saved version that differs from the current one counts as an update, and the
                // next start sets the rate-us flag.
                PlayerPrefs.SetString("quarenex_app_version", "2.0.0");
                game.Restart();
                Assert.True(game.User.UserData.ShowRateUsPanel);
            }
        }

        [Fact]
        public void BackKeyClosesTheNewestPanelThenTheOtherThenOpensTheQuitDialog()
        {
            using (Game game = new Game())
            {
                game.User.UpdatePlayer("Mia", "Female");
                game.Root.OnApplicationQuit();
                game.Restart();
                // Finishing the intro tutorial and closing the daily bonus and earn panels leaves
                // only the panels this test opens.
                game.User.CheckStartTutorial("IntroDialog");
                game.User.CheckFinishTutorial("IntroDialog");
                game.View.DailyBonusPanelView.Close();
                game.View.EarnPanelView.Close();
                game.View.MoreGamePanelView.Show();
                game.View.NoAdsPanelView.Show();
                // Back closes the most recently opened panel first, so the no-ads panel closes
                // before the more-games panel.
                Back(game);
                Assert.False(game.View.NoAdsPanelView.IsShowing());
                Assert.True(game.View.MoreGamePanelView.IsShowing());
                Back(game);
                Assert.False(game.View.MoreGamePanelView.IsShowing());
                // With no panel open, back opens the quit dialog, and pressing back again closes
                // it.
                Back(game);
                Assert.True(game.View.QuitGamePanelView.IsShowing());
                Back(game);
                Assert.False(game.View.QuitGamePanelView.IsShowing());
            }
        }

        [Fact]
        public void LoadingTextFollowsTheSavedLanguageElseTheSystemLanguage()
        {
            using (Game game = new Game("--language", "FR"))
            {
                game.View.ShowLoadingText(true);
                game.Run(1f);
                Assert.StartsWith("Chargement", game.View.LoadingTextView.LoadingText.text);
                game.View.ShowLoadingText(false);
                Assert.False(game.View.LoadingTextView.IsShowing());
                // With the saved language cleared, the loading screen uses the system language.
                PlayerPrefs.DeleteAll();
                Application.systemLanguage = SystemLanguage.Japanese;
                game.View.InitLoadingScreen();
                Assert.Equal("ロード中...", game.View.LoadingScreenView.LoadingText.text);
                // The system language is a static setting, so it is set back to English here.
                Application.systemLanguage = SystemLanguage.English;
            }
        }

        [Fact]
        public void ASavedValueIsReadBackAfterARestart()
        {
            using (Game game = new Game())
            {
                game.User.UserData.UserCoin = 4321;
                // Save writes the changed coin count, so after the restart both the loaded user
                // data and the stored row hold it.
                UserDataDao.Save(game.User.UserData);
                game.Root.OnApplicationQuit();
                game.Restart();
                Assert.Equal(4321, game.User.UserData.UserCoin);
                Assert.Equal(4321, UserDataDao.GetAll().Single().UserCoin);
            }
        }

        /// <summary>
        /// Presses Escape, then runs half a second so the key press is handled.
        /// </summary>
        private static void Back(Game game)
        {
            Input.PressKey(KeyCode.Escape);
            game.Run(0.5f);
        }
    }
}
