/*
 * Drives the option menu through its button handlers and checks the panels each button opens, the
 * notice badges and what the debug cheats write. Open calls Show and then Init and returns the
 * menu. Most checks read rows back through the data access objects rather than the in-memory user,
 * so they prove a value reached the save. One test saves on quit and restarts on the same folder
 * before opening the menu, so its checks run against a reloaded save.
 */
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Views;
using UnityEngine;
using Xunit;

namespace QUARENEX.Tests
{
    /// <summary>
    /// The option menu and its cheats.
    /// </summary>
    public class OptionTests
    {
        [Fact]
        public void MenuButtonsOpenTheirPanelsNoticesFollowTheSaveAndTheSecondResetTapStartsANewSave()
        {
            using (Game game = new Game())
            {
                // After every tutorial is skipped, the game quits and restarts, so the menu opens
                // on a reloaded save with no tutorial running.
                game.View.CreatePlayerPanelView.OnSkipAllTutorialButtonClick();
                game.Root.OnApplicationQuit();
                game.Restart();
                OptionPanelView option = Open(game);
                Assert.False(option.CheatIAPText.gameObject.activeInHierarchy);

                option.OnStoreProductButtonClick();
                game.Run();
                // Store products can't load, so an alert reports the offline store while the menu
                // stays open.
                Assert.Equal("The store is offline. Please try again later.", game.View.AlertPanelView.MessageText.text);
                Assert.True(option.IsShowing());
                option.OnProfileButtonClick();
                option.OnSettingButtonClick();
                option.OnInstagramButtonClick();
                option.OnGooglePlayButtonClick();
                game.Run();
                // The skip cheat left the default name, which the profile panel shows.
                Assert.Equal("Player", game.View.ProfilePanelView.NameText.text);
                Assert.True(game.View.SettingPanelView.IsShowing());
                // The four buttons together leave exactly one link in the recorded list, and the
                // Google Play button stays visible.
                Assert.Single(Application.OpenedUrls);
                Assert.True(option.GooglePlayButton.gameObject.activeSelf);
                option.OnCookbookButtonClick();
                game.Run();
                Assert.True(game.View.RecipeIndexPanelView.IsShowing());
                // The cookbook button closes the menu as it opens the recipe index, so the menu is
                // opened again below.
                Assert.False(option.IsShowing());

                option = Open(game);
                Assert.False(option.DailyBonusNotice.activeSelf);
                option.OnCheatDailyBonusButtonClick();
                // The cheat sets the bonus cooldown to 10 seconds, so the notice is still off
                // after 9 seconds and on after 11.
                game.Run(9f);
                Assert.False(option.DailyBonusNotice.activeSelf);
                game.Run(2f);
                Assert.True(option.DailyBonusNotice.activeSelf);
                option.OnAddFBInviteCountButtonClick();
                Assert.True(option.FBRewardNotice.activeSelf);
                Assert.False(option.MailNotice.activeSelf);
                game.User.UserData.HasServerMail = true;
                // The mail notice follows the save flag with no further call to the menu.
                Assert.True(option.MailNotice.activeSelf);

                option.OnResetButtonClick();
                // The first tap only arms the reset and changes its label; the second starts a new
                // save.
                Assert.Equal("Tap again to Reset!", option.ResetText.text);
                option.OnResetButtonClick();
                game.Run();
                Assert.True(game.View.CreatePlayerPanelView.IsShowing());
                // The new save has a single user row whose name is empty or null; the coalescing
                // treats both alike.
                Assert.Equal("", UserDataDao.GetAll().Single().Name ?? "");
            }
        }

        [Fact]
        public void CheatsChangeTheSaveAndRecordUsedCheat()
        {
            using (Game game = new Game())
            {
                OptionPanelView option = Open(game);
                // The stats row is read straight from the save, so the flag is shown to be stored
                // and not only set in memory.
                Assert.False(UserStatsDao.GetAll().Single().UsedCheat);
                option.OnResetFBInviteButtonClick();
                Assert.True(UserStatsDao.GetAll().Single().UsedCheat);

                int coin = game.User.UserData.UserCoin;
                option.OnEarnCoinButtonClick();
                // The earn-coin cheat adds 50000 to the stored balance.
                Assert.Equal(coin + 50000, UserDataDao.GetAll().Single().UserCoin);
                option.OnResetCurrencyButtonClick();
                var data = UserDataDao.GetAll().Single();
                Assert.Equal(0, data.UserCoin + data.UserGem + data.UserCash + data.UserMagicPowder);

                option.OnAddIngredientButtonClick();
                // Only ingredients unlocked at diner level 1 or below get one unit; every other
                // row stays at 0.
                Assert.All(UserIngredientDao.GetAll(), x => Assert.Equal(game.User.IngredientList.Single(y => y.IngredientId == x.IngredientId).UnlockDinerLevel <= 1 ? 1 : 0, x.Quantity));
                option.OnResetFoodButtonClick();
                Assert.All(UserIngredientDao.GetAll(), x => Assert.Equal(0, x.Quantity));

                int[] ratings = UserRecipeDao.GetAll().Select(x => x.Rating).ToArray();
                option.OnAllRecipeRatingUpButtonClick();
                // Ratings are paired with recipes by position, so this assumes the saved rows and
                // the recipe dictionary list recipes in the same order; only recipes unlocked at
                // level 1 or below rise by 1.
                Assert.Equal(ratings.Zip(game.User.RecipeDict.Values, (r, x) => x.UnlockDinerLevel <= 1 ? r + 1 : r), UserRecipeDao.GetAll().Select(x => x.Rating));
                option.OnUnlockAllToolButtonClick();
                option.OnUnlockAllCustomizationButtonClick();
                // Tools and customizations end up unlocked exactly when their unlock level is 1 or
                // below; higher ones stay locked.
                Assert.All(UserToolDao.GetAll(), x => Assert.Equal(game.User.ToolDict[x.ToolId].UnlockDinerLevel <= 1, x.IsUnlocked));
                Assert.All(UserCustomizationDao.GetAll(), x => Assert.Equal(game.User.GetUserCustomization(x.CustomizationId).Customization.UnlockDinerLevel <= 1, x.IsUnlocked));

                option.OnCheatDailyBonusButtonClick();
                Assert.Equal(10, UserDataDao.GetAll().Single().DailyBonusCooldownTime);
                option.OnCheatIAPButtonClick();
                Assert.Equal("Cheat buy IAP: on", option.CheatIAPText.text);

                option.OnNextDinerLevelButtonClick();
                game.Run();
                // The new level is saved, and after the run the level-up panel shows 2 and the
                // menu has closed.
                Assert.Equal(2, UserDataDao.GetAll().Single().DinerLevel);
                Assert.Equal("2", game.View.DinerLevelUpPanelView.DinerLevelText.text);
                Assert.False(option.IsShowing());
                option.OnCompleteChefChallengeButtonClick();
                game.Run(5f);
                Assert.True(game.View.ChefChallengePanelView.IsShowing());
                // After five seconds the chef challenge panel is open and the HUD shows the
                // challenge complete at 3/3.
                Assert.Equal("3/3", game.View.HUDView.ChefChallengeProgressText.text);
            }
        }

        [Fact]
        public void NextDinerLevelDoesNothingAtTheLastLevelAndTriggerEventOpensNothingOutOfRange()
        {
            using (Game game = new Game())
            {
                OptionPanelView option = Open(game);
                option.OnToggleTriggerEventIdButtonClick();
                option.OnToggleTriggerEventIdButtonClick();
                // Two presses move the trigger event id to 2, which opens no panel, so the menu
                // stays open.
                Assert.Equal("Toggle Trigger Event Current: 2", option.ToggleTriggerEventIdText.text);
                option.OnTriggerEventButtonClick();
                game.Run();
                Assert.False(game.View.TriggerEventPanelView.IsShowing());
                Assert.True(option.IsShowing());

                for (int i = 0; i < 5; i++)
                {
                    option.OnForceNextDinerLevelButtonClick();
                }
                // A new save is at level 1, as the next-level cheat above shows by reaching 2, so
                // five presses would reach 6; the 5 shows one press did nothing at the last level.
                Assert.Equal(5, game.User.UserData.DinerLevel);
                option.OnNextDinerLevelButtonClick();
                game.Run();
                // The ordinary next-level cheat leaves the stored level at 5, shows no level-up
                // panel and keeps the menu open.
                Assert.Equal(5, UserDataDao.GetAll().Single().DinerLevel);
                Assert.False(game.View.DinerLevelUpPanelView.IsShowing());
                Assert.True(option.IsShowing());
            }
        }

        private static OptionPanelView Open(Game game)
        {
            game.View.OptionPanelView.Show();
            game.View.OptionPanelView.Init();
            return game.View.OptionPanelView;
        }
    }
}
