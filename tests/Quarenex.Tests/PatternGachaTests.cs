/*
 * Plays the normal shop gacha, where hidden tiles on a five-column board are turned one step at a
 * time, and checks what each kind of tile pays, the hints, the retry price and the tutorial
 * bubbles. Open skips the first tutorial, seeds the random source and presses the normal gacha
 * button, so a given seed gives the same board each run. Flip clicks a tile and lets half a second
 * pass. Wallet reads the saved balances and the total ingredient quantity, so rewards can be
 * compared as sums. Read taps through a running tutorial bubble and is reused by MatchGachaTests.
 */
using System;
using System.Linq;
using Melsatra;
using QUARENEX.Models;
using QUARENEX.Views;
using Xunit;

namespace QUARENEX.Tests
{
    /// <summary>
    /// The pattern gacha.
    /// </summary>
    public class PatternGachaTests
    {
        /// <summary>
        /// A new player past the tutorial (the skip cheat) presses the normal gacha in the shop.
        /// </summary>
        private static ShopGachaPanelView Open(Game game, int seed)
        {
            game.View.CreatePlayerPanelView.OnSkipInitTutorialButtonClick();
            game.View.ShopPanelView.Show();
            game.View.ShopPanelView.Init();
            // The seed is set after the shop is initialized and right before the button, so the
            // board the press draws depends on it.
            SecureRandom.Seed(seed);
            game.View.ShopPanelView.OnNormalGachaButtonClick();
            game.Run(1);
            return game.View.ShopGachaPanelView;
        }

        private static ShopGachaTileView[] Tiles(Game game)
        {
            return game.View.ShopGachaPanelView.GetComponentsInChildren<ShopGachaTileView>();
        }

        private static void Flip(Game game, ShopGachaTileView tile)
        {
            tile.OnItemButtonClick();
            game.Run(0.5f);
        }

        private static int[] Wallet(Game game)
        {
            var d = UserDataDao.GetAll().First();
            // Coins, gems, cash, magic powder and the sum of every ingredient quantity, all read
            // from the save, so the array's total measures everything a flip paid.
            return new[] { d.UserCoin, d.UserGem, d.UserCash, d.UserMagicPowder, UserIngredientDao.GetAll().Sum(x => x.Quantity) };
        }

        [Fact]
        public void EveryIngredientTileFoundIsSavedWithTheBonusAndCoinsAndListedInTheResults()
        {
            using (Game game = new Game())
            {
                var panel = Open(game, 3);
                var tiles = Tiles(game).ToList();
                // A new round starts with 10 steps and the pattern hint open, which is closed
                // before any flip.
                Assert.Equal("10", panel.AttemptCountText.text);
                Assert.True(panel.PatternContainer.activeSelf);
                panel.OnClosePatternContainerClick();
                var found = tiles.Where(x => x.Ingredient != null).ToList();
                Assert.Equal(6, found.Count);
                // The bonus tile chosen pays a currency other than coins, so the coin change below
                // comes only from the coin tile.
                var bonus = tiles.First(x => x.BonusItem != null && x.BonusItem.CurrencyType != "Coin");
                var coin = tiles.First(x => x.BonusCoin > 0);
                var before = Wallet(game);
                var held = found.Select(x => x.Ingredient.IngredientId).Distinct().ToDictionary(x => x, x => game.User.GetUserIngredient(x).Quantity);

                // Turning the first ingredient tile lights the hint only on other tiles with the
                // same ingredient at grid distance 1.
                Flip(game, found[0]);
                var i = tiles.IndexOf(found[0]);
                foreach (var tile in found.Skip(1))
                {
                    var k = tiles.IndexOf(tile);
                    // Indexes map to row i / 5 and column i % 5; for i = 7 and k = 12 that is rows
                    // 1 and 2 in column 2, distance 1, so the hint must be on.
                    var nextToIt = tile.Ingredient == found[0].Ingredient && Math.Abs(i / 5 - k / 5) + Math.Abs(i % 5 - k % 5) == 1;
                    Assert.Equal(nextToIt, tile.HintObject.enabled);
                }
                Flip(game, bonus);
                Flip(game, coin);
                // Eight flips in all, the first, the bonus, the coin tile and five more, fit
                // within the 10 steps.
                found.Skip(1).ToList().ForEach(x => Flip(game, x));
                game.Run(2);

                foreach (var id in held.Keys)
                {
                    // Each ingredient's saved quantity rises by the summed quantities of its
                    // tiles, and the ingredient becomes discovered.
                    var quantity = found.Where(x => x.Ingredient.IngredientId == id).Sum(x => x.IngredientQuantity);
                    Assert.Equal(held[id] + quantity, UserIngredientDao.GetAll().First(x => x.IngredientId == id).Quantity);
                    Assert.True(game.User.GetUserIngredient(id).IsDiscovered);
                }
                var after = Wallet(game);
                Assert.Equal(before[0] + coin.BonusCoin, after[0]);
                // What the wallet gained beyond the coin tile and the ingredients equals the bonus
                // tile's currency amount.
                Assert.Equal(bonus.BonusItem.CurrencyAmount, after.Sum() - before.Sum() - coin.BonusCoin - found.Sum(x => x.IngredientQuantity));
                Assert.True(panel.GetComponentsInChildren<ShopGachaProgressView>().All(x => x.Progress.activeSelf));
                Assert.True(panel.ResultContainer.activeSelf);
                Assert.Equal("Well done!", panel.ResultTitleText.text);
                // The round ends with every progress marker lit, four result entries and 2 of 3
                // energy left.
                Assert.Equal(4, panel.GetComponentsInChildren<ShopGachaResultView>().Length);
                Assert.Equal("2/3", panel.EnergyText.text);

                panel.OnConfirmResultButtonClick();
                game.Run();
                Assert.False(panel.IsShowing());
                Assert.False(game.View.ShopPanelView.IsShowing());
            }
        }

        [Fact]
        public void InTheTutorialTilesWaitForThePatternHintAndTheResultButtonsForTheLastBubble()
        {
            using (Game game = new Game())
            {
                game.User.UpdatePlayer("Mia", "Female");
                game.View.ShopPanelView.Show();
                game.View.ShopPanelView.Init();
                Read(game);
                game.View.ShopPanelView.OnNormalGachaButtonClick();
                var panel = game.View.ShopGachaPanelView;
                // Only tiles without an ingredient are used; the first is clicked before the
                // pattern bubble has been read.
                var empty = Tiles(game).Where(x => x.Ingredient == null).ToList();
                Flip(game, empty[0]);
                // That click was ignored: the counter stays at 10 until the pattern hint bubble is
                // read.
                Assert.Equal("10", panel.AttemptCountText.text);
                Read(game);
                // Ten flips spend every step; closing the retry offer then ends the round and
                // starts the closing shop dialog.
                empty.Take(10).ToList().ForEach(x => Flip(game, x));
                panel.OnCloseRetryButtonClick();
                game.Run(2);
                Assert.True(game.User.IsTutorialStarted("FinishShopDialog"));
                panel.OnConfirmResultButtonClick();
                game.Run();
                // The first confirm is held back until the closing bubbles are read; the second
                // then closes the panel.
                Assert.True(panel.IsShowing());
                Read(game);
                panel.OnConfirmResultButtonClick();
                game.Run();
                Assert.False(panel.IsShowing());
            }
        }

        /// <summary>
        /// Reads the running tutorial's bubble to its end.
        /// </summary>
        internal static void Read(Game game)
        {
            // At most nine taps, each after 0.2 seconds for the bubble to appear; a bubble needing
            // more leaves the tutorial active and the assertion after the loop fails.
            for (int i = 0; i < 9 && game.User.HasTutorialActivated(); ++i)
            {
                game.Run(0.2f);
                game.View.TutorialListView.TutorialView.OnContinueButtonClick();
            }
            Assert.False(game.User.HasTutorialActivated());
        }

        [Fact]
        public void TheBoardIsDrawnOnlyFromConfigAndBonusRowsOfThePlayersDinerLevel()
        {
            using (Game game = new Game())
            {
                var panel = Open(game, 1);
                foreach (var level in new[] { 1, 4 })
                {
                    game.User.UserData.DinerLevel = level;
                    for (int seed = 0; seed < 12; ++seed)
                    {
                        SecureRandom.Seed(seed);
                        // Restart redraws the board in place with the current seed and level, so
                        // the panel is opened once for all 24 boards.
                        panel.OnRestartButtonClick();
                        var tiles = Tiles(game);
                        // Level 1 lies outside the rows with rarity 3 and 100-coin tiles, level 4 outside those with rarity 1 and 50-coin tiles.
                        Assert.DoesNotContain(tiles, x => x.Ingredient != null && x.Ingredient.Rarity == (level == 1 ? 3 : 1));
                        Assert.DoesNotContain(tiles, x => x.BonusCoin == (level == 1 ? 100 : 50));
                    }
                }
            }
        }

        [Fact]
        public void AnEmptyTileCostsAStepAndPaysNothingAndARetryAddsItsStepsForItsPriceOnce()
        {
            using (Game game = new Game())
            {
                var panel = Open(game, 5);
                panel.OnClosePatternContainerClick();
                // Tiles with no ingredient and no bonus item, ordered by coin so the first has the
                // lowest; the unchanged wallet after its flip shows it paid nothing.
                var noBonus = Tiles(game).Where(x => x.Ingredient == null && x.BonusItem == null).OrderBy(x => x.BonusCoin).ToList();
                var before = Wallet(game);
                Flip(game, noBonus[0]);
                Assert.Equal("9", panel.AttemptCountText.text);
                Assert.Equal(before, Wallet(game));

                // Nine more flips use up the 10 steps and bring up the offer for 5 more.
                noBonus.Skip(1).Take(9).ToList().ForEach(x => Flip(game, x));
                Assert.True(panel.RetryContainer.activeSelf);
                Assert.Equal("Get 5 more steps?", panel.RetryAttemptCountText.text);
                game.User.UserData.UserGem = 5;
                panel.OnRetryButtonClick();
                Assert.True(game.View.NotEnoughGemPanelView.IsShowing());
                // With 5 gems the retry is refused, the not-enough-gem panel opens and the counter
                // stays at 0.
                Assert.Equal("0", panel.AttemptCountText.text);
                game.View.NotEnoughGemPanelView.Close();

                game.User.UserData.UserGem = 15;
                panel.OnRetryButtonClick();
                // With 15 gems the retry adds 5 steps and closes the offer.
                Assert.Equal("5", panel.AttemptCountText.text);
                Assert.False(panel.RetryContainer.activeSelf);
                noBonus.Skip(10).Take(5).ToList().ForEach(x => Flip(game, x));
                game.Run(2);
                Assert.False(panel.RetryContainer.activeSelf);
                Assert.True(panel.ResultContainer.activeSelf);
                // After the last 5 flips the round ends with no second offer, and the 5 gems left
                // show the retry cost 10 and was charged once.
                Assert.Equal(5, game.User.UserData.UserGem);
            }
        }
    }
}
