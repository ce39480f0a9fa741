/*
 * Drives a running Game through its views to check in-game store flows: the event pack panel, the
 * not-enough-gems panel, the pass pack list and the IAP purchase callback. Each test builds its
 * own Game in a using block, clicks view buttons directly and calls Run to let timed updates
 * happen before asserting on UI text and user data. Real-money purchases go through IAPService,
 * whose AnswerPaid flag decides whether a Purchase call counts as paid.
 */
using System.Linq;
using Melsatra;
using QUARENEX.Models;
using QUARENEX.Services;
using QUARENEX.Views;
using Xunit;

namespace QUARENEX.Tests
{
    /// <summary>
    /// Event pack, not enough gems, pass packs and store products.
    /// </summary>
    public class StoreTests
    {
        /// <summary>
        /// Clicks the HUD button and runs the game one second before collecting the element views,
        /// so the array holds the grid as filled after that time; callers index it in on-screen
        /// order.
        /// </summary>
        private static EventPackElementView[] OpenEventPack(Game game)
        {
            game.View.HUDView.OnEventPackButtonClick();
            game.Run(1f);
            return game.View.EventPackPanelView.ElementGrid.GetComponentsInChildren<EventPackElementView>();
        }

        [Fact]
        public void EventPackListsDearestFirstBuysUnpaidAndClosesAtZero()
        {
            // These arguments start the game with the event pack available, which the HUD button
            // check just below depends on.
            using (Game game = new Game("--event", "14"))
            {
                Assert.True(game.View.HUDView.EventPackButton.activeSelf);
                EventPackElementView[] packs = OpenEventPack(game);
                Assert.True(game.View.EventPackPanelView.IsShowing());
                Assert.Equal("Lantern Festival Packs", game.View.EventPackPanelView.EventPackTitleText.text);
                // Order is checked as well as membership: Large, Medium, then Small, dearest
                // first.
                Assert.Equal(new[] { "Lantern Large Pack", "Lantern Medium Pack", "Lantern Small Pack" }, packs.Select(x => x.StoreProductNameText.text));
                Assert.Equal("$9.99", packs[0].BuyIAPText.text);
                Assert.Equal("$24.99", packs[0].BundleValueText.text);
                Assert.Equal("60% OFF", packs[0].DiscountText.text);
                Assert.Equal("200", packs[0].NormalRewardAmountText.text);

                // Two buy clicks with no paid IAP answer must leave gems and the purchase count
                // untouched and end with IsPurchasing false. A second click therefore neither
                // double-pays nor leaves the panel stuck.
                int gem = game.User.UserData.UserGem;
                packs[0].OnBuyButtonClick();
                packs[0].OnBuyButtonClick();
                game.Run(1f);
                Assert.Equal(gem, game.User.UserData.UserGem);
                Assert.Equal(0, game.User.GetUserStoreProduct(1457).PurchaseCount);
                Assert.True(packs[0].ActiveContainer.activeSelf);
                Assert.False(game.View.StoreProductPanelView.IsPurchasing);

                packs[0].OnSpecialButton2Click();
                Assert.True(game.View.RewardDetailPanelView.IsShowing());
                Assert.Equal("Lantern Rabbit", game.View.RewardDetailPanelView.NameText.text);

                // With two seconds left, running three seconds lets the countdown pass zero. After
                // that, both the panel and its HUD button must be hidden.
                game.User.UserData.EventPackRemainTime = 2;
                game.Run(3f);
                Assert.False(game.View.EventPackPanelView.IsShowing());
                Assert.False(game.View.HUDView.EventPackButton.activeSelf);
            }
        }

        [Fact]
        public void NotEnoughGemsListsCoveringPacksAndTheCashPackGrantsGems()
        {
            using (Game game = new Game())
            {
                // The flag stays false because the spend of 120 gems is refused. The panel of
                // packs that would cover the gap opens instead.
                bool spent = false;
                game.View.CheckCanSpendCurrency("Gem", 120, () => spent = true);
                Assert.False(spent);
                Assert.True(game.View.NotEnoughGemPanelView.IsShowing());
                NotEnoughGemElementView[] packs = game.View.NotEnoughGemPanelView.ElementGrid.GetComponentsInChildren<NotEnoughGemElementView>();
                Assert.Equal(new[] { "80", "200" }, packs.Select(x => x.GemAmountText.text));
                Assert.Equal("$4.99", packs[1].BuyIAPText.text);

                // The $4.99 pack is an IAP with no paid answer, so gems stay at 50 and its
                // purchase count at 0.
                packs[1].OnBuyButtonClick();
                Assert.Equal(50, game.User.UserData.UserGem);
                Assert.Equal(0, game.User.GetUserStoreProduct(3).PurchaseCount);

                // The earn panel is closed first, so the IsShowing check after the next buy proves
                // that buy opened it.
                game.View.EarnPanelView.Close();
                packs[0].OnBuyButtonClick();
                game.Run(1f);
                // 50 + 80 = 130 gems, matching the "80" shown on the pack and in the earn panel.
                Assert.Equal(130, game.User.UserData.UserGem);
                Assert.Equal(20, game.User.UserData.UserCash);
                Assert.True(game.View.EarnPanelView.IsShowing());
                Assert.Equal("80", game.View.EarnPanelView.RewardAmountTextList[0].text);

                // A second click changes neither gems nor cash, and the stored count for product 2
                // stays at 1.
                packs[0].OnBuyButtonClick();
                Assert.Equal(130, game.User.UserData.UserGem);
                Assert.Equal(20, game.User.UserData.UserCash);
                Assert.Equal(1, UserStoreProductDao.GetAll().Single(x => x.StoreProductId == 2).PurchaseCount);
            }
        }

        [Fact]
        public void PassPacksListFiftyFourBuyUnpaidAndRestoreFails()
        {
            using (Game game = new Game())
            {
                game.View.PassIAPPanelView.Show();
                game.View.PassIAPPanelView.Init();
                PassIAPElementView[] packs = game.View.PassIAPPanelView.ElementGrid.GetComponentsInChildren<PassIAPElementView>();
                Assert.Equal(54, packs.Length);
                Assert.Equal("Lantern Small Pack", packs[0].StoreProductNameText.text);
                Assert.Equal("$9.99", packs[53].StoreProductPriceText.text);

                // Without a paid answer, the first pass pack records no purchase and starts no
                // buff.
                packs[0].OnBuyButtonClick();
                Assert.Equal(0, game.User.GetUserStoreProduct(1455).PurchaseCount);
                Assert.Equal(0, game.User.GetUserBuff(2).RemainTime);

                // Restore is expected to fail here and to report the failure through the alert
                // panel.
                game.View.PassIAPPanelView.OnRestoreButtonClick();
                Assert.True(game.View.AlertPanelView.IsShowing());
                Assert.Equal("Restore failed. Please try again later.", game.View.AlertPanelView.MessageText.text);
            }
        }

        [Fact]
        public void OnlyAPaidAnswerGrantsTheRewardsOnceAndEveryAnswerEndsThePurchase()
        {
            using (Game game = new Game("--event", "14"))
            {
                EventPackElementView small = OpenEventPack(game)[2];
                StoreProductPanelView store = game.View.StoreProductPanelView;
                IAPService iap = SC.Resolve<IAPService>();
                int gem = game.User.UserData.UserGem;
                // IsPurchasing is set by hand, so this buy click is ignored even though the IAP
                // would answer paid: gems and the flag stay as they were.
                iap.AnswerPaid = true;
                store.IsPurchasing = true;
                small.OnBuyButtonClick();
                Assert.Equal(gem, game.User.UserData.UserGem);
                Assert.True(store.IsPurchasing);

                // Calling Purchase directly delivers a paid answer. It clears the flag, adds 30
                // gems, sets buff 2 to 86400, stores one purchase, and shows the earn panel and
                // purchased container.
                iap.Purchase("quarenex_event_pack_1455");
                Assert.False(store.IsPurchasing);
                Assert.Equal(gem + 30, game.User.UserData.UserGem);
                Assert.Equal(86400, game.User.GetUserBuff(2).RemainTime);
                Assert.Equal(1, UserStoreProductDao.GetAll().Single(x => x.StoreProductId == 1455).PurchaseCount);
                Assert.True(game.View.EarnPanelView.IsShowing());
                Assert.True(small.PurchasedContainer.activeSelf);

                // An unpaid answer still clears IsPurchasing but grants nothing: no gems, no
                // stored purchase, and tool 8 stays locked.
                iap.AnswerPaid = false;
                store.IsPurchasing = true;
                iap.Purchase("quarenex_event_pack_1456");
                Assert.False(store.IsPurchasing);
                Assert.Equal(gem + 30, game.User.UserData.UserGem);
                Assert.Equal(0, game.User.GetUserStoreProduct(1456).PurchaseCount);
                Assert.False(game.User.GetUserTool(8).IsUnlocked);

                // The starter pack result is checked in storage: the saved record moves from
                // Active to Cooldown and is marked purchased, while the in-memory pack drops its
                // store product.
                iap.AnswerPaid = true;
                Assert.Equal("Active", game.User.UserStarterPack.ActionType);
                iap.Purchase("quarenex_starter_pack_1");
                var saved = UserStarterPackDao.GetAll().Single();
                Assert.Equal("Cooldown", saved.ActionType);
                Assert.True(saved.Purchased);
                Assert.Null(game.User.UserStarterPack.StoreProduct);
                Assert.Equal(1, game.User.GetUserStoreProduct(11).PurchaseCount);
            }
        }
    }
}
