/*
 * Plays the event match gacha, on a game started with the event 14 option, through its panel's
 * button handlers, and checks the step counter, the rewards written to the save, the video and gem
 * retry, and the tutorial bubbles around the results. Open fixes the random seed, skips the first
 * tutorial and presses the event gacha button in the shop, so every test that uses it starts from
 * the same 16-tile board. Tiles reads the board from the panel's tile container. Flip clicks one
 * tile and lets two seconds of game time pass, so its animation and any flip-back finish before
 * the next assertion.
 */
using System.Linq;
using Melsatra;
using QUARENEX.Views;
using Xunit;

namespace QUARENEX.Tests
{
    /// <summary>
    /// The match gacha.
    /// </summary>
    public class MatchGachaTests
    {
        private static ShopMatchPanelView Open(Game game)
        {
            // Seeding before the button press makes the board layout and the pairs repeat from run
            // to run, which the counts below depend on.
            SecureRandom.Seed(7);
            game.View.CreatePlayerPanelView.OnSkipInitTutorialButtonClick();
            game.View.ShopPanelView.Show();
            game.View.ShopPanelView.Init();
            game.View.ShopPanelView.OnEventGachaButtonClick();
            // Four seconds lets the shop hand over to the match panel before the panel is
            // returned.
            game.Run(4f);
            return game.View.ShopMatchPanelView;
        }

        private static ShopMatchTileView[] Tiles(ShopMatchPanelView panel)
        {
            return panel.TileViewContainer.GetComponentsInChildren<ShopMatchTileView>();
        }

        private static void Flip(Game game, ShopMatchTileView tile)
        {
            tile.OnItemButtonClick();
            game.Run(2f);
        }

        [Fact]
        public void BoardPlayedToTheEndEarnsEveryPairDoubledUnderTheBuff()
        {
            using (Game game = new Game("--event", "14"))
            {
                // Buff 2 is given ten minutes of remaining time, which keeps it active for the
                // whole round; the doubled ingredient counts below rely on it.
                game.User.GetUserBuff(2).RemainTime = 600;
                int gem = game.User.UserData.UserGem;
                ShopMatchPanelView panel = Open(game);
                var tiles = Tiles(panel);
                Assert.Equal(16, tiles.Length);
                Assert.Equal("16", panel.AttemptCountText.text);
                // Opening the round already used one energy, which the results later show as 2/3.
                Assert.Equal(2, game.User.GetUserShopGachaByEventId(14).Energy);
                // Tiles with an item are grouped by the shared item object, so each group is one
                // pair; tiles without an item are left out.
                var pairs = tiles.Where(x => x.GachaItemInfo != null).GroupBy(x => x.GachaItemInfo).ToList();
                Assert.Equal(5, pairs.Count);
                // Quantities are recorded before any flip, keyed by ingredient id; a pair that
                // pays a currency has no ingredient, so it is left out here and the gem check
                // covers it.
                var held = pairs.Where(x => x.Key.Ingredient != null).ToDictionary(x => x.Key.Ingredient.IngredientId, x => game.User.GetUserIngredient(x.Key.Ingredient.IngredientId).Quantity);
                foreach (var pair in pairs)
                {
                    Flip(game, pair.First());
                    Flip(game, pair.Last());
                }
                game.Run(2f);
                // Ten flips, five pairs of two, take the counter from 16 to 6.
                Assert.Equal("6", panel.AttemptCountText.text);
                Assert.True(panel.ResultContainer.activeSelf);
                Assert.Equal("Well done!", panel.ResultTitleText.text);
                Assert.Equal("2/3", panel.EnergyText.text);
                Assert.Equal(5, panel.ResultGrid.GetComponentsInChildren<ShopGachaResultView>().Length);
                // The pair without an ingredient adds a single gem, and each of the four
                // ingredient pairs adds 2 to what was held before.
                Assert.Equal(gem + 1, game.User.UserData.UserGem);
                Assert.Equal(4, held.Count);
                foreach (var item in held)
                {
                    Assert.Equal(item.Value + 2, game.User.GetUserIngredient(item.Key).Quantity);
                }
                panel.OnConfirmResultButtonClick();
                game.Run(2f);
                Assert.False(panel.IsShowing());
                Assert.False(game.View.ShopPanelView.IsShowing());
            }
        }

        [Fact]
        public void NoMatchFlipsBackThenOutOfStepsTheGemRetryAddsStepsOnlyWhenPaidAndALastLoneFlipEndsTheRound()
        {
            using (Game game = new Game("--event", "14"))
            {
                ShopMatchPanelView panel = Open(game);
                var items = Tiles(panel).Where(x => x.GachaItemInfo != null).GroupBy(x => x.GachaItemInfo).ToList();
                ShopMatchTileView a = items[0].First(), b = items[1].First();
                // Each pass flips the first tile of two different pairs, so they never match;
                // steps is what should remain after the pass, from 14 down to 0 over eight passes.
                for (int steps = 14; steps >= 0; steps -= 2)
                {
                    Flip(game, a);
                    Flip(game, b);
                    Assert.False(a.Shown || b.Shown);
                    // At 4 steps or fewer the counter is wrapped in a color tag, so the passes
                    // ending at 4, 2 and 0 compare against the tagged text.
                    Assert.Equal(steps > 4 ? steps.ToString() : "<color=#FF0000>" + steps + "</color>", panel.AttemptCountText.text);
                }
                Assert.True(panel.RetryContainer.activeSelf);
                Assert.Equal("Get 6 more steps?", panel.RetryAttemptCountText.text);

                // With no ad available, the video retry opens the no-ads panel instead of adding
                // steps.
                panel.OnVideoRetryButtonClick();
                Assert.True(game.View.NoAdsPanelView.IsShowing());
                game.View.NoAdsPanelView.Close();

                game.User.UserData.UserGem = 9;
                // 9 gems is below the price, so the not-enough-gem panel opens, the offer stays
                // and the balance is untouched.
                panel.OnGemRetryButtonClick();
                Assert.True(game.View.NotEnoughGemPanelView.IsShowing());
                Assert.True(panel.RetryContainer.activeSelf);
                Assert.Equal(9, game.User.UserData.UserGem);
                game.View.NotEnoughGemPanelView.Close();

                game.User.UserData.UserGem = 15;
                // With 15 gems the retry takes 10, leaving 5, closes the offer and sets the
                // counter to 6.
                panel.OnGemRetryButtonClick();
                Assert.False(panel.RetryContainer.activeSelf);
                Assert.Equal(5, game.User.UserData.UserGem);
                Assert.Equal("6", panel.AttemptCountText.text);
                panel.OnCheatAddStepButtonClick();
                for (int i = 0; i < 3; i++)
                {
                    Flip(game, a);
                    Flip(game, b);
                }
                // After three more mismatched pairs, a single flip of a with no second tile turned
                // still ends the round and shows the results.
                Flip(game, a);
                game.Run(2f);
                Assert.True(panel.ResultContainer.activeSelf);
            }
        }

        [Fact]
        public void ANewPlayerLeavesTheResultsOnceTheClosingBubblesAreRead()
        {
            using (Game game = new Game("--event", "14"))
            {
                // Setting a name and gender without the skip cheat leaves the shop tutorials
                // running, so each stage has bubbles that Read must tap through.
                game.User.UpdatePlayer("Mia", "Female");
                game.View.ShopPanelView.Show();
                game.View.ShopPanelView.Init();
                PatternGachaTests.Read(game);
                game.View.ShopPanelView.OnEventGachaButtonClick();
                game.Run(4f);
                PatternGachaTests.Read(game);
                ShopMatchPanelView panel = game.View.ShopMatchPanelView;
                foreach (var pair in Tiles(panel).Where(x => x.GachaItemInfo != null).GroupBy(x => x.GachaItemInfo))
                {
                    Flip(game, pair.First());
                    Flip(game, pair.Last());
                }
                game.Run(2f);
                Assert.True(game.User.IsTutorialStarted("FinishShopDialog"));
                panel.OnConfirmResultButtonClick();
                game.Run(2f);
                // The first confirm leaves the panel open while the closing bubbles are unread;
                // only after Read finishes them does the second confirm close it.
                Assert.True(panel.IsShowing());
                PatternGachaTests.Read(game);
                Assert.True(game.User.IsTutorialFinished("FinishDialog"));
                panel.OnConfirmResultButtonClick();
                game.Run(2f);
                Assert.False(panel.IsShowing());
            }
        }

        [Fact]
        public void MatchItemsFollowTheRarityOrderWithTheLeastHeldTypeFirst()
        {
            using (Game game = new Game("--event", "14"))
            {
                foreach (int id in new[] { 101, 201, 301, 501, 601, 701 })
                {
                    game.User.EarnIngredient(id, 1);
                }
                int shopMatchId = 0;
                // The ref argument starts at 0 and comes back set to the id of the match table
                // used: 1 on the new save and 2 once the diner level is 3.
                var items = game.User.GetShopMatchItemList(2, ref shopMatchId);
                Assert.Equal(1, shopMatchId);
                // Ids are compared in draw order, with 0 standing for the entry that has no
                // ingredient; that last entry is the currency prize.
                Assert.Equal(new[] { 401, 101, 102, 302, 0 }, items.Select(x => x.Ingredient == null ? 0 : x.Ingredient.IngredientId));
                Assert.Equal("Gem", items[4].CurrencyType);

                game.User.UserData.DinerLevel = 3;
                items = game.User.GetShopMatchItemList(2, ref shopMatchId);
                Assert.Equal(2, shopMatchId);
                Assert.Equal(new[] { 401, 102, 202, 103, 0 }, items.Select(x => x.Ingredient == null ? 0 : x.Ingredient.IngredientId));
                Assert.Equal("MagicPowder", items[4].CurrencyType);
            }
        }
    }
}
