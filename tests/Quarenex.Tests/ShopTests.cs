/*
 * Tests for ingredient storage, the storage-full rule and the shop with its buy slots and gacha
 * energy. Start builds a game with command-line style options and names the player; OpenShop shows
 * the shop, initialises it and runs one second before collecting the slot views from its grid.
 * Most tests then set balances or timers directly on UserData or a gacha record, act through view
 * button handlers and assert both the view texts and the saved rows. Timers move only through
 * game.Run or explicit UpdateTimers calls, so the expected countdown texts follow from the seconds
 * that were run.
 */
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Views;
using Xunit;

namespace QUARENEX.Tests
{
    /// <summary>
    /// Ingredient storage, storage full, the shop and its slots.
    /// </summary>
    public class ShopTests
    {
        /// <summary>
        /// Creates a game with the given options and gives the save a player name and gender before
        /// returning it.
        /// </summary>
        private static Game Start(params string[] options)
        {
            Game game = new Game(options);
            game.User.UpdatePlayer("Mia", "Female");
            return game;
        }

        /// <summary>
        /// Show must come before Init, and the one-second run lets the grid fill; the slot views
        /// are returned in grid order, which the tests index by slot.
        /// </summary>
        private static ShopBuyElementView[] OpenShop(Game game)
        {
            game.View.ShopPanelView.Show();
            game.View.ShopPanelView.Init();
            game.Run(1f);
            return game.View.ShopPanelView.ElementGrid.GetComponentsInChildren<ShopBuyElementView>();
        }

        [Fact]
        public void ShopShowsSlotsAndEnergyRefillsWithGemsAndOpensTheGachas()
        {
            // The event option with id 14 turns on an event gacha next to the normal one, and both
            // start at 3 of 3 energy.
            using (Game game = Start("--event", "14"))
            {
                ShopPanelView shop = game.View.ShopPanelView;
                ShopBuyElementView[] slots = OpenShop(game);
                Assert.Equal(4, slots.Length);
                Assert.Equal("x5", slots[0].QuantityText.text);
                Assert.Equal("3/3", shop.NormalGachaEnergyText.text);
                Assert.Equal("3/3", shop.EventGachaEnergyText.text);
                // Event id 0 selects the normal gacha, whose energy text is the one that drops to
                // 0/3 below.
                var gacha = game.User.GetUserShopGachaByEventId(0);
                for (int i = 0; i < 3; i++)
                    game.User.UseShopGachaEnergy(gacha);
                game.Run(1f);
                Assert.Equal("0/3", shop.NormalGachaEnergyText.text);
                Assert.True(shop.NormalRefillEnergyButton.gameObject.activeSelf);
                // Using energy starts a 900-second refill timer; after the 1-second run, 899
                // seconds remain, shown as 14m 59s.
                Assert.Equal("+1 in 14m 59s", shop.NormalGachaRemainTimeText.text);

                // The refill costs 20 gems, so 19 is one short and the attempt must open the
                // not-enough-gem panel instead.
                game.User.UserData.UserGem = 19;
                shop.OnNormalOpenRefillButtonClick();
                game.Run(1f);
                Assert.Equal("20", shop.RefillEnergyGemText.text);
                shop.OnRefillEnergyButtonClick();
                Assert.True(game.View.NotEnoughGemPanelView.IsShowing());
                game.View.NotEnoughGemPanelView.Close();
                game.User.EarnGem(1);
                // With exactly 20 gems the refill succeeds, leaving 0 gems and full energy, and it
                // closes the refill container.
                shop.OnRefillEnergyButtonClick();
                Assert.Equal(0, game.User.UserData.UserGem);
                Assert.Equal("3/3", shop.NormalGachaEnergyText.text);
                Assert.False(shop.RefillContainer.activeSelf);

                // A 2-second countdown run for 3 seconds forces a shop refresh, which starts a
                // fresh countdown that then shows 59 minutes and some seconds.
                game.User.UserData.ShopBuyRefreshRemainTime = 2;
                game.Run(3f);
                Assert.StartsWith("New items in 59m", shop.ShopBuyRemainTimeText.text);

                // The normal gacha button opens the gacha panel and the event gacha button opens
                // the match panel.
                shop.OnNormalGachaButtonClick();
                Assert.True(game.View.ShopGachaPanelView.IsShowing());
                shop.OnEventGachaButtonClick();
                Assert.True(game.View.ShopMatchPanelView.IsShowing());
            }
        }

        [Fact]
        public void ShopSlotIsBoughtWithCoinsGrantedFreeAndNeedsAnAdForVideo()
        {
            using (Game game = Start())
            {
                ShopBuyElementView[] slots = OpenShop(game);
                ShopSlotPanelView panel = game.View.ShopSlotPanelView;
                // Slot 0 is bought with coins, slot 2 is free and slot 3 needs a video; slot views
                // map to saved slots numbered from 1.
                var coin = slots[0].UserShopSlot.ShopBuyConfig;
                // One coin short of the unlock price leaves the buy button disabled; adding one
                // coin enables it.
                game.User.UserData.UserCoin = coin.UnlockRequireAmount - 1;
                slots[0].OnBuyButtonClick();
                Assert.False(panel.BuyButton.enabled);
                panel.Close();
                game.User.EarnCoin(1);
                slots[0].OnBuyButtonClick();
                Assert.True(panel.BuyButton.enabled);
                panel.OnBuyButtonClick();
                // Buying spends the whole balance, grants the configured quantity of the slot's
                // ingredient and marks slot 1 as bought in the saved data.
                Assert.Equal(0, game.User.UserData.UserCoin);
                Assert.Equal(coin.Quantity, UserIngredientDao.GetAll().Single(x => x.IngredientId == coin.IngredientId).Quantity);
                Assert.True(UserShopSlotDao.GetAll().Single(x => x.Slot == 1).IsBought);

                var free = slots[2].UserShopSlot.ShopBuyConfig;
                slots[2].OnBuyButtonClick();
                panel.OnBuyButtonClick();
                Assert.Equal(free.Quantity, game.User.GetUserIngredient(free.IngredientId).Quantity);

                var video = slots[3].UserShopSlot.ShopBuyConfig;
                slots[3].OnBuyButtonClick();
                // With no ad available, the no-ads panel opens and nothing is granted, and the
                // slot stays unbought.
                panel.OnVideoButtonClick();
                Assert.True(game.View.NoAdsPanelView.IsShowing());
                Assert.Equal(0, game.User.GetUserIngredient(video.IngredientId).Quantity);
                Assert.False(slots[3].UserShopSlot.IsBought);

                // A slot whose config is removed hides its buy button, and the slot panel then
                // hides its ingredient, buy and video controls.
                slots[1].UserShopSlot.ShopBuyConfig = null;
                slots[1].Init(slots[1].UserShopSlot);
                Assert.False(slots[1].BuyButton.gameObject.activeSelf);
                panel.Init(slots[1].UserShopSlot, null);
                Assert.False(panel.IngredientContainer.activeSelf || panel.BuyButton.gameObject.activeSelf || panel.VideoButton.gameObject.activeSelf);
            }
        }

        [Fact]
        public void StorageListsHeldIngredientsUpgradesAndDiscardsAnEventStack()
        {
            using (Game game = Start())
            {
                // 4 of ingredient 101 and 2 of ingredient 901 fill 6 of the 50 starting places.
                game.User.EarnIngredient(101, 4);
                game.User.EarnIngredient(901, 2);
                IngredientPanelView storage = game.View.IngredientPanelView;
                storage.Show();
                storage.Init();
                game.Run(1f);
                IngredientElementView[] held = storage.ElementGrid.GetComponentsInChildren<IngredientElementView>();
                Assert.Equal(new[] { "4", "2" }, held.Select(x => x.QuantityText.text));
                // The first stack has no remove button; only the second, event stack can be
                // discarded.
                Assert.False(held[0].RemoveButton.gameObject.activeSelf);
                Assert.Equal("Storage 6/50", storage.CapacityText.text);

                // 999 coins is one short of the upgrade price, so the button stays disabled until
                // one more coin is earned.
                game.User.UserData.UserCoin = 999;
                storage.OnOpenUpgradeContainerButtonClick();
                game.Run(1f);
                Assert.False(storage.UpgradeButton.enabled);
                game.User.EarnCoin(1);
                // The upgrade spends all 1000 coins, raises capacity from 50 to 80 and sets the
                // saved inventory level to 2.
                storage.OnUpgradeButtonClick();
                Assert.Equal(0, game.User.UserData.UserCoin);
                Assert.Equal("Storage 6/80", storage.CapacityText.text);
                Assert.Equal(2, UserDataDao.GetAll().Single().InventoryLevel);

                // Confirming the removal empties ingredient 901, hides its element and frees 2
                // places, so capacity reads 4/80.
                held[1].OnRemoveButtonClick();
                storage.OnConfirmRemoveButtonClick();
                Assert.Equal(0, game.User.GetUserIngredient(901).Quantity);
                Assert.False(held[1].gameObject.activeSelf);
                Assert.Equal("Storage 4/80", storage.CapacityText.text);
            }
        }

        [Fact]
        public void FullStorageSendsTheShopToTheStorage()
        {
            using (Game game = Start())
            {
                ShopBuyElementView[] slots = OpenShop(game);
                // 49 of 50 places still allows earning; the single ingredient added next fills
                // storage to 50/50.
                game.User.EarnIngredient(101, 49);
                Assert.True(game.User.CanEarnIngredient());
                game.User.EarnIngredient(201, 1);
                // With storage full, a slot purchase opens the storage-full panel instead of the
                // slot panel.
                slots[2].OnBuyButtonClick();
                Assert.True(game.View.IngredientFullPanelView.IsShowing());
                Assert.False(game.View.ShopSlotPanelView.IsShowing());
                game.View.IngredientFullPanelView.Close();
                // The gacha button is blocked the same way while storage is full.
                game.View.ShopPanelView.OnNormalGachaButtonClick();
                Assert.True(game.View.IngredientFullPanelView.IsShowing());
                // Confirming closes the shop and opens storage; the 2-second run lets that switch
                // finish.
                game.View.IngredientFullPanelView.OnConfirmButtonClick();
                game.Run(2f);
                Assert.False(game.View.ShopPanelView.IsShowing());
                Assert.True(game.View.IngredientPanelView.IsShowing());
            }
        }

        [Fact]
        public void TheSlotDrawNeverPicksAWeightOfZero()
        {
            using (Game game = Start())
            {
                // A fixed seed makes the 40 draws repeatable, so the assertions hold run after
                // run.
                Melsatra.SecureRandom.Seed(6);
                // Each refresh redraws every slot, and only the first slot's config id is
                // recorded.
                var drawn = Enumerable.Range(0, 40).Select(i => { game.User.RefreshShop(); return game.User.UserShopSlotList[0].ShopBuyConfigId; }).ToList();
                // Config 3 never appears, while configs 1 and 2 each appear at least once.
                Assert.DoesNotContain(3, drawn);
                Assert.Contains(1, drawn);
                Assert.Contains(2, drawn);
            }
        }

        [Fact]
        public void EnergyRefillsOneAtATimeAndStopsAtMax()
        {
            using (Game game = Start())
            {
                var gacha = game.User.GetUserShopGachaByEventId(0);
                // Two uses take energy from 3 to 1.
                game.User.UseShopGachaEnergy(gacha);
                game.User.UseShopGachaEnergy(gacha);
                gacha.EnergyRefreshRemainTime = 1;
                // Setting the timer to 1 and updating once adds one energy and restarts the
                // 900-second timer.
                game.User.UpdateTimers();
                Assert.Equal(2, gacha.Energy);
                Assert.Equal(900, gacha.EnergyRefreshRemainTime);
                gacha.EnergyRefreshRemainTime = 1;
                game.User.UpdateTimers();
                // The second update comes after energy has reached 3 of 3, so the timer stays at 0
                // instead of restarting.
                game.User.UpdateTimers();
                Assert.Equal(3, gacha.Energy);
                Assert.Equal(0, gacha.EnergyRefreshRemainTime);
                // Customization 1801 adds one maximum energy, so the next update sees 3 of 4 and
                // starts the 900-second timer again.
                game.User.AssignUserCustomization(game.User.GetUserCustomization(1801));
                game.User.UpdateTimers();
                Assert.Equal((4, 900), (gacha.MaxEnergy, gacha.EnergyRefreshRemainTime));
            }
        }

        [Fact]
        public void ABoughtSlotStaysBoughtUntilTheRefreshEvenAfterALevelUp()
        {
            using (Game game = Start())
            {
                ShopBuyElementView[] slots = OpenShop(game);
                // Buying the free third slot marks it bought.
                slots[2].OnBuyButtonClick();
                game.View.ShopSlotPanelView.OnBuyButtonClick();
                game.View.ShopPanelView.Close();
                // A diner level-up on its own does not clear bought flags, so the reopened shop
                // still shows the bought text.
                game.User.DinerLevelUp();
                OpenShop(game);
                Assert.True(slots[2].BoughtText.gameObject.activeSelf);
                // Only a shop refresh clears the flag, both in the view and in saved slot 3.
                game.User.RefreshShop();
                game.Run(1f);
                Assert.False(slots[2].BoughtText.gameObject.activeSelf);
                Assert.False(UserShopSlotDao.GetAll().Single(x => x.Slot == 3).IsBought);
                game.Root.OnApplicationQuit();
                game.Restart();
                // After a restart, the shop built for the new level shows five slots, where it
                // showed four before the level-up.
                Assert.Equal(5, OpenShop(game).Length);
            }
        }
    }
}
