/*
 * Tests for the rules the game user object applies, each driven through a fresh Game that is
 * disposed at the end. Tests act on game.User and game.View, then read the stored rows back
 * through the Dao classes, so every result is checked in the saved data as well as in memory.
 * Game.Run advances simulated time so that views can open and update before their texts are read.
 */
using System.Linq;
using QUARENEX.Business;
using QUARENEX.Models;
using UnityEngine;
using Xunit;

namespace QUARENEX.Tests
{
    /// <summary>
    /// The shared rules of UserService: currency, rewards, customization spots,
    /// tutorials and texts.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void SpendingMoreThanHeldIsRefusedAndLeavesTheBalance()
        {
            // Spending is checked at the boundary: one gem more than held is refused, and exactly
            // the amount held is allowed.
            using (Game game = new Game())
            {
                var user = game.User;
                int gem = user.UserData.UserGem;
                bool paid = false;
                // The callback runs only if the amount can be paid, so paid staying false shows
                // the request for gem + 1 was refused; the not-enough-gem panel opens instead.
                game.View.CheckCanSpendCurrency("Gem", gem + 1, () => paid = true);
                // Spending more than is held must be a no-op rather than leave a negative balance.
                user.SpendCurrency("Gem", gem + 1);
                Assert.False(paid);
                Assert.True(game.View.NotEnoughGemPanelView.IsShowing());
                // Read from the saved row, not from user.UserData, so the balance is checked in
                // the stored data too.
                Assert.Equal(gem, UserDataDao.GetAll().Single().UserGem);
                // Spending the whole balance is allowed, so the gem count falls to exactly 0.
                user.SpendCurrency("Gem", gem);
                Assert.Equal(0, UserDataDao.GetAll().Single().UserGem);
            }
        }

        [Fact]
        public void ARewardGroupGrantsEachOfItsTypes()
        {
            using (Game game = new Game())
            {
                var user = game.User;
                // The balances are snapshotted first so that only the changes are compared,
                // whatever a new save starts with.
                UserData before = UserDataDao.GetAll().Single();
                user.EarnRewardGroup(21);
                // This is the only call that passes false as the second argument; the checks below
                // expect tool 7 to be flagged new and customization 302 not to be.
                user.EarnRewardGroup(22, false);
                user.EarnRewardGroup(31);
                user.EarnRewardGroup(6);
                UserData after = UserDataDao.GetAll().Single();
                // Each expected change is written as a sum with one term per contributing amount:
                // across the four groups, coins rise by 15000, gems by 430, cash by 100 and magic
                // powder by 3.
                Assert.Equal((5000 + 10000, 100 + 300 + 30, 100, 3),
                    (after.UserCoin - before.UserCoin, after.UserGem - before.UserGem, after.UserCash - before.UserCash, after.UserMagicPowder - before.UserMagicPowder));
                Assert.Equal(5, UserIngredientDao.GetAll().Single(x => x.IngredientId == 103).Quantity);
                UserTool tool = UserToolDao.GetAll().Single(x => x.ToolId == 7);
                Assert.True(tool.IsUnlocked && tool.IsNew);
                UserCustomization hat = UserCustomizationDao.GetAll().Single(x => x.CustomizationId == 302);
                Assert.True(hat.IsUnlocked && !hat.IsNew);
                // The buff's remaining time is 86400 seconds, which is one day.
                Assert.Equal(86400, UserBuffDao.GetAll().Single(x => x.BuffId == 2).RemainTime);
            }
        }

        [Fact]
        public void AssigningACustomizationReplacesOnlyTheSpotOfItsType()
        {
            using (Game game = new Game())
            {
                var user = game.User;
                // ToDictionary throws on a repeated key, so building this map also requires that
                // each customization type has exactly one spot.
                var before = UserCustomizationSpotDao.GetAll().ToDictionary(x => x.CustomizationType, x => x.CustomizationId);
                // With nothing worn that grants energy, the energy bonus is 0; equipping 1801
                // below raises it to 1.
                Assert.Equal(0f, user.GetCustomizationBonus("BonusEnergy"));
                user.AssignUserCustomization(user.GetUserCustomization(1801));
                user.AssignUserCustomization(user.GetUserCustomization(106));
                var after = UserCustomizationSpotDao.GetAll().ToDictionary(x => x.CustomizationType, x => x.CustomizationId);
                // The head spot held 102 and is replaced by 106, while 1801 lands in the pet spot.
                Assert.Equal((102, 106, 1801), (before["PlayerHead"], after["PlayerHead"], after["KitchenPet"]));
                // Every other spot type keeps the id it had before.
                Assert.All(after.Keys.Except(new[] { "PlayerHead", "KitchenPet" }), x => Assert.Equal(before[x], after[x]));
                Assert.Equal(1f, user.GetCustomizationBonus("BonusEnergy"));
            }
        }

        [Fact]
        public void ATutorialGoesFromNotStartedToStartedToFinished()
        {
            using (Game game = new Game())
            {
                var user = game.User;
                const string name = "ShopKeeperDialog";
                // On a new save no tutorial is active, and this one is neither started nor
                // finished.
                Assert.False(user.HasTutorialActivated() || user.IsTutorialStarted(name) || user.IsTutorialFinished(name));
                user.CheckStartTutorial(name);
                // Half a second of simulated time lets the tutorial view open before its bubble is
                // read.
                game.Run(0.5f);
                Assert.True(user.HasTutorialActivated() && user.IsTutorialStarted(name));
                var tutorial = game.View.TutorialListView.TutorialView;
                Assert.Equal("Hi! I'm the shopkeeper.", tutorial.BubbleText.text);
                // Each continue click moves to the next bubble, and the second click ends this
                // two-step tutorial.
                tutorial.OnContinueButtonClick();
                Assert.Equal("Buy ingredients here, or try your luck at the gacha.", tutorial.BubbleText.text);
                tutorial.OnContinueButtonClick();
                // Calling start again on a finished tutorial must not reopen it, so it stays
                // finished and inactive.
                user.CheckStartTutorial(name);
                Assert.True(user.IsTutorialFinished(name));
                Assert.False(user.HasTutorialActivated() || user.IsTutorialStarted(name));

                // A tutorial can be finished without ever being started, and this still writes a
                // Finished row.
                user.CheckFinishTutorial("PatternHintArrow");
                // Finished rows come back in the order they were written: first the dialog, then
                // the hint arrow.
                Assert.Equal(new[] { name, "PatternHintArrow" }, UserTutorialDao.GetAll().Where(x => x.ActionType == "Finished").Select(x => x.TutorialName));
            }
        }

        [Fact]
        public void UITextFollowsTheSavedLanguageElseEnglish()
        {
            using (Game game = new Game())
            {
                var user = game.User;
                // The language is read from the saved preference on each lookup, so changing the
                // preference takes effect without a restart.
                PlayerPrefs.SetString("language", "FR");
                Assert.Equal("Gemmes", user.GetUIText("GemsText"));
                // This key has no text for the saved language, so the English text is returned.
                Assert.Equal("Hello! I'm Mia, your first regular.", user.GetUIText("Npc1IntroBubbleText"));
                PlayerPrefs.SetString("language", "TH");
                Assert.Equal("อัญมณี", user.GetUIText("GemsText"));
                // A language code with no texts falls back to English for every key.
                PlayerPrefs.SetString("language", "DE");
                Assert.Equal("Gems", user.GetUIText("GemsText"));
            }
        }
    }
}
