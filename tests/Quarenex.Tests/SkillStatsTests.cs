/*
 * Tests for player skills, analytics events, development-time data checks and the view helpers
 * that format texts, stars, mail and panel backgrounds. Several tests quit and restart the game to
 * show that a change is read back from saved data rather than kept only in memory. Analytics and
 * log output are checked by reading the tracking service's recorded events and Debug.Logs, slicing
 * or clearing them first so that only the entries this test causes are compared.
 */
using System;
using System.Linq;
using QUARENEX.Business;
using QUARENEX.Models;
using QUARENEX.Services;
using UnityEngine;
using Xunit;
using Db = QUARENEX.Models.DB;

namespace QUARENEX.Tests
{
    /// <summary>
    /// Player skills, stats, data checks and ViewManager's helpers.
    /// </summary>
    public class SkillStatsTests
    {
        [Fact]
        public void SkillUpgradeSpendsTheCurrencyAndItsEffectsFollowAcrossARestart()
        {
            using (Game game = new Game())
            {
                var user = game.User;
                // Every skill starts at level 0 on a new save.
                Assert.Equal(user.PlayerSkillDict.Count, UserPlayerSkillDao.GetAll().Count(x => x.Level == 0));
                // 1500 coins is exactly the combined price of the three upgrades, so the balance
                // ends at 0.
                user.UserData.UserCoin = 1500;
                foreach (int id in new[] { PlayerSkillId.BonusShopGachaStep, PlayerSkillId.ShopBuyRefreshTimeBuff, PlayerSkillId.NormalGachaBonusEnergy })
                {
                    user.UpgradePlayerSkill(user.GetUserPlayerSkill(id));
                }
                Assert.Equal(0, user.UserData.UserCoin);
                // With no coins left, the pan skill cannot be upgraded.
                Assert.False(user.CanUpgradePlayerSkill(user.GetUserPlayerSkill(PlayerSkillId.PanReduceTime)));
                var refresh = user.GetUserPlayerSkill(PlayerSkillId.ShopBuyRefreshTimeBuff);
                Assert.Equal("Shop refresh time -10%", game.View.GetPlayerSkillDescription(refresh));
                // Passing true describes the next level, which doubles the step from -10% to -20%.
                Assert.Equal("Shop refresh time -20%", game.View.GetPlayerSkillDescription(refresh, true));
                Assert.Equal("Pan gacha time -10%", game.View.GetPlayerSkillDescription(user.GetUserPlayerSkill(PlayerSkillId.PanReduceTime)));

                // The restart makes the assertions below read the upgraded levels back from saved
                // data.
                game.Root.OnApplicationQuit();
                game.Restart();
                user = game.User;
                var pattern = user.UserShopGachaList.Single(x => x.ShopGacha.GameMode == "Pattern");
                Assert.Equal(pattern.ShopGacha.Step + 1, user.GetShopGachaStep(pattern));
                // A 3600-second refresh period less 10% gives 3240 seconds.
                Assert.Equal(3240, user.GetShopBuyRefreshTime());
                // The energy skill adds 1 to the diner level's normal gacha energy.
                Assert.Equal(user.UserData.CurrentDinerLevel.NormalGachaEnergy + 1, pattern.MaxEnergy);
            }
        }

        [Fact]
        public void SkillIsRefusedAtItsHighestLevelAndIsNewUntilReadAtItsLevel()
        {
            using (Game game = new Game())
            {
                var user = game.User;
                user.UserData.UserGem = 1000;
                user.UserData.UserCoin = 10000;
                var skill = user.GetUserPlayerSkill(PlayerSkillId.BonusShopGachaStep);
                // The loop stops once the skill reaches its highest level; it ends at level 3
                // after spending 30 gems.
                while (user.CanUpgradePlayerSkill(skill))
                {
                    user.UpgradePlayerSkill(skill);
                }
                Assert.Equal((3, 1000 - 30), (skill.Level, user.UserData.UserGem));

                var oven = user.GetUserPlayerSkill(PlayerSkillId.OvenReduceTime);
                // The oven skill is flagged new, but HasNewPlayerSkill still reports false at the
                // current diner level.
                Assert.True(oven.IsNew && !user.HasNewPlayerSkill());
                // Reading it at this level leaves the flag set.
                user.ReadUserPlayerSkill(oven);
                Assert.True(oven.IsNew);
                // After a level-up the skill counts as new, and reading it then clears the saved
                // flag.
                user.DinerLevelUp();
                Assert.True(user.HasNewPlayerSkill());
                user.ReadUserPlayerSkill(oven);
                Assert.False(UserPlayerSkillDao.GetAll().Single(x => x.PlayerSkillId == PlayerSkillId.OvenReduceTime).IsNew);
            }
        }

        [Fact]
        public void FirstOpenIsSentOnceAndStatsNamesAreFormatted()
        {
            using (Game game = new Game())
            {
                var user = game.User;
                // A new save has nine first-open rows, none of them opened yet.
                Assert.Equal(9, UserFirstOpenDao.GetAll().Count(x => !x.Opened));
                int sent = TenjinService.Events.Count;
                game.View.OptionPanelView.OnProfileButtonClick();
                // The second click sends nothing, because each first-open event is sent only once.
                game.View.OptionPanelView.OnProfileButtonClick();
                // The empty second argument gives an event with no value, and the format fills in
                // "7".
                user.TrackStats("shopgacha_{0}", string.Empty, "7");
                user.CheckUpdateEventLevelStart(14, 7);
                // A repeated start for the same event level, and a finish for a level that was
                // never started, send nothing.
                user.CheckUpdateEventLevelStart(14, 7);
                user.CheckUpdateEventLevelFinish(14, 8);
                user.CheckUpdateEventLevelFinish(14, 7);
                var events = TenjinService.Events.Skip(sent).ToList();
                // The level number is zero-padded to three digits in the event names.
                Assert.Equal(new[] { "firstopen_option_profile", "shopgacha_7", "event_level_start_14_007", "event_level_finish_14_007" }, events.Select(x => x.Key));
                Assert.Equal("1", events[0].Value);
                Assert.Null(events[1].Value);
                // The finish event carries a number that is zero or more.
                Assert.True(long.Parse(events[3].Value) >= 0);
                Assert.True(UserFirstOpenDao.GetAll().Single(x => x.StatsType == StatsType.FirstOpenOptionProfile).Opened);

                user.UpdateFBInviteAcceptCount(3);
                // The accept count keeps the larger value, so 3 then 2 stays 3, while overlay
                // counts add up, so 2 plus 2 gives 4.
                user.UpdateFBInviteAcceptCount(2);
                user.UpdateFBInviteOverlayCount(2);
                user.UpdateFBInviteOverlayCount(2);
                var stats = UserStatsDao.GetAll().Single();
                // The cached event level is 7, the level that was started and finished.
                Assert.Equal((3, 4, 7), (stats.FBInviteAcceptCount, stats.FBInviteOverlayCount, stats.CacheEventLevel));
            }
        }

        [Fact]
        public void DevelopmentStartChecksTheDataAndWarnsOnlyAboutABadRow()
        {
            // The debug option runs the data checks at start; the shipped data yields the disabled
            // notice and no warnings.
            using (Game game = new Game("--debug"))
            {
                Assert.Contains("Event Pack Checking currently disabled.", Debug.Logs);
                Assert.DoesNotContain(Debug.Logs, x => x.StartsWith("Warning"));
                // The added tag pool row unlocks at diner level 1 with a tag that no recipe
                // matches, which is the fault the restart must report.
                Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Insert(new Db.EventTagPool { EventTagPoolId = 9, TagId = TagId.DairyEgg, UnlockDinerLevel = 1 });
                // The commit saves the inserted row before the restart.
                game.User.CommitUnitOfWork();
                game.Restart("--debug");
                string tag = game.User.GetOtherText("TagName", TagId.DairyEgg);
                // The expected texts must match the logged lines exactly, including their spacing.
                Assert.Equal(new[] { "Warning: EventQuestId 1 Slot 4 " + tag + " EventIngredientDish no recipe found", "Warning: EventQuestId 2 Slot 4 " + tag + " EventIngredientDish  no recipe found" },
                    Debug.Logs.Where(x => x.StartsWith("Warning")));
            }
        }

        [Fact]
        public void StarterPackAndRewardChecksReportTheirBadRows()
        {
            using (Game game = new Game())
            {
                var user = game.User;
                // Changing one reward's type in group 21 breaks the reward count of starter pack
                // 11.
                user.RewardList.First(x => x.RewardGroup == 21 && x.RewardType == "Ingredient").RewardType = "Customization";
                // Pointing a tool reward at id 999 makes its reference id wrong.
                user.RewardList.First(x => x.RewardGroup == 32 && x.RewardType == "Tool").RewardReferenceId = 999;
                // Clearing the log first leaves only the two warnings these checks write.
                Debug.Logs.Clear();
                user.CheckStarterPack();
                user.CheckReward();
                Assert.Equal(new[] { "Warning: Starter Pack 11 RewardGroup 21 wrong reward count", "Warning: RewardGroup 32 RewardType Tool wrong RewardReferenceId" },
                    Debug.Logs);
            }
        }

        [Fact]
        public void ViewHelpersFillTheirPlaceholdersStarsLinesAndMail()
        {
            using (Game game = new Game())
            {
                var view = game.View;
                Assert.Equal("Double coins for 1 hour(s)", view.GetBoosterDescription(new Booster { BoosterId = 1, RewardGroup = 71 }));
                // 90000 seconds is 86400 plus 3600, shown as 1d 1h.
                Assert.Equal("Double ingredients from the shop games for 1d 1h", view.GetBuffDescription(2, 90000));
                Assert.Equal("+1 gacha energy.", view.GetCustomizationDescription(game.User.GetUserCustomization(1801)));

                var stars = view.RecipeDetailPanelView.RatingStarList;
                // Three filled stars are followed by empty ones for the rest of the five.
                view.UpdateStarList(3, stars);
                Assert.Equal("icon_star icon_star icon_star icon_star_empty icon_star_empty", string.Join(" ", stars.Take(5).Select(x => x.sprite.name)));

                // The expected result rewraps the text into lines for the bubble and collapses the
                // blank line, using Environment.NewLine.
                string text = view.GetTweenerText(view.NpcIntroPanelView.TopBubbleText, "Welcome to the diner, chef! Cook well \nand serve fast.\n\nSee you soon.");
                var nl = Environment.NewLine;
                Assert.Equal("Welcome to the diner, chef!" + nl + "Cook well and serve fast." + nl + "See you soon.", text);

                // The support mail opens as a URL, so it is read back as the last opened URL, with
                // its subject and body percent-escaped.
                view.SendSupportMail();
                string mail = Application.OpenedUrls.Last();
                Assert.StartsWith("mailto:support@studio-help.example?subject=Support%20For%20QUARENEX&body=--------DO%20NOT%20DELETE%21--------", mail);
                Assert.EndsWith("Dear%20Melsatra%2C%20" + Uri.EscapeDataString(nl), mail);
            }
        }

        [Fact]
        public void StorePanelBackgroundsFollowTheOpenPanels()
        {
            using (Game game = new Game())
            {
                var view = game.View;
                var bg = view.AnimatedBackgroundView;
                view.SettingPanelView.Show();
                view.StoreProductPanelView.Show();
                // Opening the store hides the settings panel and shows the blue background at
                // depth 3.
                view.StoreProductPanelView.Init("Store");
                Assert.False(view.SettingPanelView.IsShowing());
                Assert.Equal((true, "Blue", 3), (bg.Background.activeSelf, bg.ColorCode, bg.Depth));
                view.ToolPanelView.Show();
                // Closing the store over the tool panel switches to purple at depth 0, and over
                // the decoration panel to blue at depth 2.
                view.StoreProductPanelView.Close();
                Assert.Equal(("Purple", 0), (bg.ColorCode, bg.Depth));
                view.ToolPanelView.Close();
                view.DecorationPanelView.Show();
                view.StoreProductPanelView.Close();
                Assert.Equal(("Blue", 2), (bg.ColorCode, bg.Depth));
                view.DecorationPanelView.Close();
                // With no panel beneath the store, closing it hides the background and switches
                // the shop music back to the kitchen track.
                view.HUDView.SoundManager.PlayMusic("BG_shop");
                view.StoreProductPanelView.Close();
                Assert.False(bg.Background.activeSelf);
                Assert.Equal("BG_kitchen", AudioSource.CurrentMusic);
            }
        }
    }
}
