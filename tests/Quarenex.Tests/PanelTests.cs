/*
 * Drives the player creation, daily bonus, earn, info, more games, no ads and NPC intro panels
 * through their handlers on a new save, and checks the text they show and the rows they write. A
 * new save collects the day-1 daily bonus at launch and opens its earn panel, which the daily
 * bonus tests start from. Waits are game time passed with Run, long enough for typed text,
 * cooldowns and panel animations to finish before the assertions.
 */
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Views;
using UnityEngine;
using Xunit;

namespace QUARENEX.Tests
{
    /// <summary>
    /// Create player, daily bonus, earn panel, info, more games, no ads and NPC intro.
    /// </summary>
    public class PanelTests
    {
        [Fact]
        public void CreatePlayerSavesNameGenderAndHeadThenShowsTheKitchenWithTheIntro()
        {
            using (Game game = new Game())
            {
                CreatePlayerPanelView panel = game.View.CreatePlayerPanelView;
                panel.OnFemaleButtonClick();
                panel.OnNextButtonClick();
                game.Run(5);
                panel.PlayerNameText.text = " Mia ";
                // The name is set on the text object directly, so the update handler is called by
                // hand; the padding is trimmed, as the confirm bubble shows.
                panel.OnInputFieldUpdated();
                panel.OnConfirmNameButtonClick();
                game.Run(1);
                Assert.Equal("So your name is Mia?", panel.ConfirmBubbleText.text);
                panel.OnConfirmPlayerButtonClick();
                game.Run(2);
                Assert.False(panel.IsShowing());
                // Confirming closes the panel, shows the kitchen and starts the intro tutorial.
                Assert.True(game.View.MapView.KitchenContainer.activeSelf);
                Assert.True(game.User.IsTutorialStarted("IntroDialog"));
                Assert.Equal(("Mia", "Female"), UserDataDao.GetAll().Select(x => (x.Name, x.Gender)).Single());
                // The confirmed player gets head 102 unlocked and placed in the player head spot.
                Assert.True(UserCustomizationDao.GetAll().Single(x => x.CustomizationId == 102).IsUnlocked);
                Assert.Equal(102, UserCustomizationSpotDao.GetAll().Single(x => x.CustomizationType == "PlayerHead").CustomizationId);
            }
        }

        [Fact]
        public void BlankNameKeepsConfirmHiddenAndSkipCheatsFinishTheirTutorials()
        {
            using (Game game = new Game())
            {
                CreatePlayerPanelView panel = game.View.CreatePlayerPanelView;
                foreach (string name in new[] { "", "   " })
                {
                    panel.PlayerNameText.text = name;
                    panel.OnInputFieldUpdated();
                    // Empty and whitespace-only names both leave the confirm button hidden.
                    Assert.False(panel.ConfirmNameButton.gameObject.activeSelf);
                }
                // The first skip cheat finishes the opening tutorials up to the finish dialog but
                // not the pre-challenge one, keeps the default name and marks the save as cheated.
                panel.OnSkipInitTutorialButtonClick();
                Assert.False(panel.IsShowing());
                Assert.Equal("Player", game.User.UserData.Name);
                Assert.True(game.User.IsTutorialFinished("FinishDialog"));
                Assert.False(game.User.IsTutorialFinished("PreChallengeDialog"));
                Assert.True(game.User.UserStats.UsedCheat);
                panel.OnSkipAllTutorialButtonClick();
                // Skip-all leaves every tutorial row finished and still sets head 102.
                Assert.True(UserTutorialDao.GetAll().All(x => x.ActionType == "Finished"));
                Assert.Equal(102, game.User.GetUserCustomizationSpot("PlayerHead").CustomizationId);
            }
        }

        [Fact]
        public void DailyBonusCollectsDayOneAtStartThenDayTwoWhenTheCooldownEndsWhileOpen()
        {
            using (Game game = new Game())
            {
                DailyBonusPanelView panel = game.View.DailyBonusPanelView;
                // Launching already collected day 1, with the coin balance at 1200; after two
                // seconds its earn panel shows the 200 reward.
                Assert.Equal(1, game.User.UserData.DailyBonusLastCollectDay);
                Assert.Equal(1200, game.User.UserData.UserCoin);
                game.Run(2);
                Assert.Equal("200", game.View.EarnPanelView.RewardAmountTextList[0].text);
                Assert.True(panel.GetComponentsInChildren<DailyBonusElementView>()[0].ClaimedBlock.activeSelf);
                game.View.EarnPanelView.OnConfirmButtonClick();
                // Reopening the bonus panel from the option menu keeps it open, so the next bonus
                // can be collected while it shows.
                game.View.OptionPanelView.OnDailyBonusButtonClick();
                game.User.UserData.DailyBonusCooldownTime = 3;
                // The remaining time is shown in whole seconds: 3 right after it is set, then 2
                // after 1.05 seconds, once a full second has passed.
                Assert.Equal("Next bonus in 3s", panel.DailyBonusRemainTimeText.text);
                game.Run(1.05f);
                Assert.Equal("Next bonus in 2s", panel.DailyBonusRemainTimeText.text);
                game.Run(6);
                // When the cooldown runs out with the panel open, day 2 is collected, 5 units of
                // ingredient 101, and shown in a new earn panel.
                Assert.Equal(2, game.User.UserData.DailyBonusLastCollectDay);
                Assert.Equal(5, game.User.UserIngredientList.Single(x => x.IngredientId == 101).Quantity);
                Assert.True(game.View.EarnPanelView.IsShowing());
                Assert.Equal("5", game.View.EarnPanelView.RewardAmountTextList[0].text);
            }
        }

        [Fact]
        public void DailyBonusWaitsForThePanelAndStartsOverAfterTheLastDay()
        {
            using (Game game = new Game())
            {
                game.Run(2);
                game.View.EarnPanelView.OnConfirmButtonClick();
                game.User.UserData.DailyBonusCooldownTime = 2;
                // The cooldown ends while the panel is closed, so the bonus is only flagged as
                // ready and day 1 stays the last collected.
                game.Run(3);
                Assert.True(game.User.UserData.HasDailyBonus);
                Assert.Equal(1, game.User.UserData.DailyBonusLastCollectDay);
                game.User.UserData.DailyBonusLastCollectDay = 7;
                game.View.OptionPanelView.OnDailyBonusButtonClick();
                // Opening the panel collects at once; with day 7 as the last collected, the count
                // wraps to day 1 and pays another 200 coins, from 1200 to 1400.
                Assert.Equal(1, game.User.UserData.DailyBonusLastCollectDay);
                Assert.Equal(1400, game.User.UserData.UserCoin);
                game.Run(5);
                game.View.EarnPanelView.OnConfirmButtonClick();
                game.View.OptionPanelView.OnDailyBonusButtonClick();
                game.User.UserData.DailyBonusLastCollectDay = 7;
                game.User.UserData.DailyBonusCooldownTime = 1;
                game.Run(6);
                // The same wrap happens when the cooldown ends with the panel already open, taking
                // the coins from 1400 to 1600.
                Assert.Equal(1, game.User.UserData.DailyBonusLastCollectDay);
                Assert.Equal(1600, game.User.UserData.UserCoin);
                Assert.True(game.View.EarnPanelView.IsShowing());
            }
        }

        [Fact]
        public void EarnPanelShowsEachRewardKindAndConfirmClosesTheDailyBonus()
        {
            using (Game game = new Game())
            {
                EarnPanelView panel = game.View.EarnPanelView;
                panel.Show();
                // Each Init call below sets the same open panel up for another kind of reward.
                panel.Init("Coin", 1);
                Assert.Equal("Coin", panel.RewardTypeTextList[0].text);
                panel.Init(game.User.GetIngredient(101), 3);
                // An ingredient reward shows the ingredient's name and its icon sprite.
                Assert.Equal(("Meat", "ingredient_101"), (panel.RewardTypeTextList[0].text, panel.RewardIconList[0].sprite.name));
                panel.Init(game.User.GetCustomization(302));
                Assert.Equal("custom_302", panel.OtherIcon.sprite.name);
                panel.Init(game.User.GetBuff(2), 1800);
                // A buff shows its icon and hides the reward grid.
                Assert.True(panel.BuffIcon.gameObject.activeSelf && !panel.RewardGrid.activeSelf);
                panel.Init(game.User.GetRewardList(21)[3]);
                Assert.Equal("Copper Pan", panel.OtherText.text);
                panel.Init(game.User.GetStoreProduct(12));
                Assert.True(panel.RewardGrid.activeSelf);
                Assert.False(panel.OtherText.gameObject.activeInHierarchy);
                // A store product brings the grid back, hides the other-text line and lists its
                // first three amounts in their displayed form.
                Assert.Equal(new[] { "300", "10K", "100" }, panel.RewardAmountTextList.Take(3).Select(x => x.text));
                panel.OnConfirmButtonClick();
                Assert.False(panel.IsShowing());
                // Confirming also closes the daily bonus panel behind it.
                Assert.False(game.View.DailyBonusPanelView.IsShowing());
            }
        }

        [Fact]
        public void InfoPanelShowsItsText()
        {
            using (Game game = new Game())
            {
                game.View.InfoPanelView.Show();
                game.View.InfoPanelView.Init("Cook well");
                Assert.Equal("Cook well", game.View.InfoPanelView.DescriptionText.text);
            }
        }

        [Fact]
        public void MoreGameButtonsOpenFiveLinks()
        {
            using (Game game = new Game())
            {
                MoreGamePanelView p = game.View.MoreGamePanelView;
                // Opened links gather in a list that the Game constructor does not clear, so only
                // entries added after this count are checked.
                int before = Application.OpenedUrls.Count;
                p.OnTTBButtonClick(); p.OnEVLButtonClick(); p.OnREDButtonClick(); p.OnMTDButtonClick(); p.OnTMTButtonClick();
                Assert.Equal(5, Application.OpenedUrls.Skip(before).Distinct().Count());
            }
        }

        [Fact]
        public void NoAdsConfirmClosesIt()
        {
            using (Game game = new Game())
            {
                game.View.NoAdsPanelView.Show();
                game.View.NoAdsPanelView.OnConfirmButtonClick();
                Assert.False(game.View.NoAdsPanelView.IsShowing());
            }
        }

        [Fact]
        public void NpcIntroMakesTheNpcCurrentTypesItsBubbleAndConfirmGoesToTheKitchen()
        {
            using (Game game = new Game())
            {
                NpcIntroPanelView panel = game.View.NpcIntroPanelView;
                game.View.MapView.ShowMap("Event");
                panel.Show();
                // Init saves the NPC as current at once, while the confirm label stays hidden
                // until the bubble has typed out.
                panel.Init(2);
                Assert.Equal(2, UserDataDao.GetAll().Single().CurrentNpcId);
                Assert.False(panel.ConfirmButtonText.gameObject.activeInHierarchy);
                game.Run(8);
                // After eight seconds the bubble is complete; its line breaks are turned into
                // spaces before comparing.
                Assert.Equal("I run the shop next door. Come by any time!", panel.TopBubbleText.text.Replace("\n", " "));
                Assert.Equal("Nice to meet you", panel.ConfirmButtonText.text);
                panel.OnConfirmButtonClick();
                game.Run(2);
                Assert.False(panel.IsShowing());
                Assert.True(game.View.MapView.KitchenContainer.activeSelf);
            }
        }
    }
}
