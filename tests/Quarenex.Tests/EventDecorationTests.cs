/*
 * Drives the decoration and event panels of a Game harness by pressing view and cheat buttons,
 * then checks view state, user currency and rows read back through the Dao classes. Each test owns
 * its Game in a using block, some started with the event arguments, and calls Run after most
 * actions before asserting. The helpers open a panel and collect its tiles, read which tile shows
 * as equipped, and read the saved choice for one customization type.
 */
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Views;
using Xunit;

namespace QUARENEX.Tests
{
    /// <summary>
    /// Decoration tiles and event challenges.
    /// </summary>
    public class EventDecorationTests
    {
        /// <summary>
        /// Show comes first because GetComponentsInChildren skips everything under an inactive
        /// object unless includeInactive is set, so a hidden panel would give no tiles.
        /// </summary>
        private static DecorationElementView[] OpenDecoration(Game game, string type = "KitchenBackground")
        {
            game.View.DecorationPanelView.Show();
            game.View.DecorationPanelView.Init(type);
            game.Run();
            return game.View.DecorationPanelView.ElementGrid.GetComponentsInChildren<DecorationElementView>();
        }

        /// <summary>
        /// The tests read button_brown_select as the equipped tile and button_brown_frame as any
        /// other.
        /// </summary>
        private static string Mark(DecorationElementView tile)
        {
            return tile.EquippedBackground.sprite.name;
        }

        /// <summary>
        /// Single throws unless exactly one saved spot exists for the type, so a missing or
        /// duplicated row fails the test here.
        /// </summary>
        private static int SavedSpot(string type)
        {
            return UserCustomizationSpotDao.GetAll().Single(x => x.CustomizationType == type).CustomizationId;
        }

        [Fact]
        public void DecorationTilesShowTheirStateAndAPressEquipsOrOpensTheBuyPanel()
        {
            using (Game game = new Game())
            {
                var tiles = OpenDecoration(game);
                // Tiles come in layout order, not ascending id order: 1701 is last.
                Assert.Equal(new[] { 1700, 1702, 1703, 1704, 1701 }, tiles.Select(x => x.UserCustomization.CustomizationId));
                Assert.Equal("Garden Kitchen", tiles[1].DecorationNameText.text);
                Assert.Equal("Green and sunny.", tiles[1].DecorationDescriptionText.text);
                Assert.Equal("100", tiles[1].CurrencyText.text);
                Assert.True(tiles[1].CurrencyContainer.activeSelf);
                Assert.False(tiles[1].LockedContainer.activeSelf);
                Assert.Equal("Earn it in the Lantern Festival event", tiles[3].LockedText.text);
                Assert.True(tiles[3].LockedContainer.activeSelf);
                Assert.Equal("button_brown_select", Mark(tiles[0]));
                Assert.Equal("button_brown_frame", Mark(tiles[1]));

                // Gives 100 gems, matching the 100 shown on tile 1, before its buy panel is
                // opened.
                game.User.EarnGem(100);
                // A press on an item not yet owned opens the buy panel rather than equipping it.
                tiles[1].OnDecorationButtonClick();
                Assert.True(game.View.BuyCustomizationPanelView.IsShowing());
                Assert.Equal("Garden Kitchen", game.View.BuyCustomizationPanelView.NameText.text);
                game.View.BuyCustomizationPanelView.OnBuyButtonClick();
                // Buying also equips: the mark moves from tile 0 to tile 1, the price hides and
                // the New icon appears.
                game.Run();
                Assert.False(game.View.BuyCustomizationPanelView.IsShowing());
                Assert.Equal("button_brown_frame", Mark(tiles[0]));
                Assert.Equal("button_brown_select", Mark(tiles[1]));
                Assert.False(tiles[1].CurrencyContainer.activeSelf);
                Assert.True(tiles[1].NewIcon.activeSelf);

                // A second press on the now-owned tile clears its New icon and the HUD notice and
                // saves 1702 as the kitchen background.
                tiles[1].OnDecorationButtonClick();
                game.Run();
                Assert.False(tiles[1].NewIcon.activeSelf);
                Assert.False(game.View.HUDView.NewCustomizationNotice.activeSelf);
                Assert.Equal(1702, SavedSpot("KitchenBackground"));

                tiles[0].OnDecorationButtonClick();
                game.Run();
                Assert.Equal("button_brown_select", Mark(tiles[0]));
                Assert.Equal("button_brown_frame", Mark(tiles[1]));
                Assert.Equal(1700, SavedSpot("KitchenBackground"));
                Assert.False(tiles[0].SkillIcon.activeSelf);
                Assert.True(OpenDecoration(game, "KitchenPet").All(x => x.SkillIcon.activeSelf));
            }
        }

        [Fact]
        public void ALevelOrEventLockedItemShowsItsLockAndAPressNeitherEquipsNorSellsIt()
        {
            using (Game game = new Game())
            {
                var tiles = OpenDecoration(game);
                // Ample gems and coins make sure a refused buy comes from the lock, not the price.
                game.User.EarnGem(10000);
                game.User.EarnCoin(10000);
                Assert.Equal("Reach level 5", tiles[4].LockedText.text);
                Assert.True(tiles[4].LockedContainer.activeSelf);
                // Each press still opens the buy panel, but with its buy button hidden, and leaves
                // the item locked and unequipped.
                foreach (var tile in new[] { tiles[4], tiles[2] })
                {
                    tile.OnDecorationButtonClick();
                    game.Run();
                    Assert.True(game.View.BuyCustomizationPanelView.IsShowing());
                    Assert.False(game.View.BuyCustomizationPanelView.BuyButton.gameObject.activeSelf);
                    Assert.False(tile.UserCustomization.IsUnlocked);
                    Assert.Equal("button_brown_frame", Mark(tile));
                }
                Assert.Equal(1700, SavedSpot("KitchenBackground"));
            }
        }

        [Fact]
        public void EventPointCheatOpensTheChallengesAndTheRewardAndCompletingShowsTheCookedRecipes()
        {
            using (Game game = new Game("--event", "14"))
            {
                int coin = game.User.UserData.UserCoin;
                // One cheat press fills the points to 100/100, opens the event and reward panels
                // and pays exactly 500 coins.
                game.View.OptionPanelView.OnEarnEventPointButtonClick();
                game.Run();
                var panel = game.View.EventPanelView;
                Assert.True(panel.IsShowing());
                Assert.Equal("Lantern Festival", panel.EventNameText.text);
                Assert.Equal("100/100", panel.EventPointText.text);
                Assert.True(game.View.EventRewardPanelView.IsShowing());
                Assert.Contains("500 Coin", game.View.EventRewardPanelView.RewardText.text);
                Assert.Equal(coin + 500, game.User.UserData.UserCoin);

                var tiles = panel.ElementGrid.GetComponentsInChildren<EventChallengeElementView>();
                Assert.Equal(4, tiles.Length);
                Assert.True(tiles.All(x => x.NotCompleteBackground.activeSelf && !x.CompleteBackground.activeSelf));
                Assert.Equal("2", tiles[2].TopRatingText.text);
                // An uncompleted challenge opens the chef challenge detail; after completion the
                // same press opens the recipe detail instead.
                tiles[2].OnRecipeButtonClick();
                Assert.True(game.View.ChefChallengeRecipeDetailPanelView.IsShowing());
                Assert.Equal("Cook a dish of this region", game.View.ChefChallengeRecipeDetailPanelView.ChallengeTypeText.text);

                // With recipes 1 and 2 locked the complete-quest cheat leaves the quest
                // incomplete; unlocking them lets the second try succeed.
                game.User.UserRecipeDict[1].IsUnlocked = game.User.UserRecipeDict[2].IsUnlocked = false;
                game.View.OptionPanelView.OnCompleteEventQuestButtonClick();
                Assert.False(game.User.UserData.HasCompletedEventQuest);
                game.User.UserRecipeDict[1].IsUnlocked = game.User.UserRecipeDict[2].IsUnlocked = true;
                game.View.OptionPanelView.OnCompleteEventQuestButtonClick();
                game.Run();
                // Every tile now shows complete, hides its top rating, shows its recipe icon and
                // begins its stars with one full, one empty.
                foreach (var tile in tiles)
                {
                    Assert.True(tile.CompleteBackground.activeSelf);
                    Assert.False(tile.TopRatingText.gameObject.activeSelf);
                    Assert.Equal(tile.UserRecipe.Recipe.Icon, tile.RecipeIcon.sprite.name);
                    Assert.Equal(new[] { "icon_star", "icon_star_empty" }, tile.RatingStarList.Take(2).Select(x => x.sprite.name));
                }
                Assert.True(UserEventChallengeRecipeDao.GetAll().Where(x => x.EventChallengeRecipeId > 0).All(x => x.Completed));
                Assert.True(game.User.UserData.HasCompletedEventQuest);

                tiles[2].OnRecipeButtonClick();
                Assert.True(game.View.RecipeDetailPanelView.IsShowing());
                Assert.Equal(tiles[2].UserRecipe.Recipe.Icon, game.View.RecipeDetailPanelView.RecipeIcon.sprite.name);

                game.View.OptionPanelView.OnNextDinerLevelButtonClick();
                game.Run();
                game.View.DinerLevelUpPanelView.Close();
                game.View.OptionPanelView.OnNextDinerLevelButtonClick();
                game.Run();
                Assert.Equal("3", game.View.DinerLevelUpPanelView.DinerLevelText.text);
                // After reaching diner level 3 the same tile objects all show not complete again.
                Assert.True(tiles.All(x => x.NotCompleteBackground.activeSelf));
            }
        }

        [Fact]
        public void AReachedEventRewardIsGrantedOnceAlsoAfterARestart()
        {
            using (Game game = new Game("--event", "14"))
            {
                game.View.OptionPanelView.OnEarnEventPointButtonClick();
                int coin = game.User.UserData.UserCoin;
                // The cheat's reward is already granted, so nothing is left to collect.
                Assert.Empty(game.User.CheckCollectEventReward());
                // The quit hook runs before Restart, as on a real exit, so the restarted game
                // begins from what the first one left.
                game.Root.OnApplicationQuit();
                game.Restart("--event", "14");
                Assert.Empty(game.User.CheckCollectEventReward());
                // Coins are unchanged and the next reward still needs 300 points, so the reward at
                // 100 was not paid twice.
                Assert.Equal(coin, game.User.UserData.UserCoin);
                Assert.Equal(300, game.User.UserData.NextEventReward.RequireEventPoint);

                int gem = game.User.UserData.UserGem;
                // 200 more points take the total from 100 to 300, exactly the next threshold; one
                // collect returns it and pays 20 gems, a second returns nothing, and the next
                // threshold becomes 600.
                game.User.EarnEventPoint(200);
                Assert.Equal(300, Assert.Single(game.User.CheckCollectEventReward()).RequireEventPoint);
                Assert.Empty(game.User.CheckCollectEventReward());
                Assert.Equal(gem + 20, game.User.UserData.UserGem);
                Assert.Equal(600, game.User.UserData.NextEventReward.RequireEventPoint);
            }
        }
    }
}
