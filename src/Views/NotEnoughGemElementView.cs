/*
 * Shows one gem pack offered when the player lacks gems: its icon, the gem amount from the pack's
 * first reward, and a price. For an IAP pack, buying grants it at once when the cheat flag is on;
 * otherwise it starts a store purchase guarded by the store panel's IsPurchasing flag. Packs
 * priced in another currency are paid through CheckCanSpendCurrency, then granted and shown in the
 * earn panel.
 */
using QUARENEX.Business;
using QUARENEX.Services;
using Melsatra;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
namespace QUARENEX.Views
{
    /// <summary>
    /// An element that contains an amount of gems and its price.
    /// </summary>
    public class NotEnoughGemElementView : BaseUIView
    {
        private StoreProduct _storeProduct;
        private Reward _reward;

        public Image StoreProductIcon;
        public Text GemAmountText;
        public Text BuyIAPText;

        public void Init(StoreProduct storeProduct)
        {
            _storeProduct = storeProduct;
            // Only the first reward in the group is displayed; an empty group makes First() throw.
            _reward = UserService.GetRewardList(_storeProduct.RewardGroup).First();

            StoreProductIcon.sprite = ViewManager.UIAtlas.GetSprite(storeProduct.Icon);
            StoreProductIcon.SetNativeSize();
            GemAmountText.text = Converters.ShortenNumberText(_reward.RewardAmount);

            BuyIAPText.gameObject.SetActive(true);
            string localizedPrice = UserService.IAPService.GetProductLocalizedString(_storeProduct.Sku);
            // Uses the store's localized price when one is returned; otherwise it fills the
            // USDText template with PurchaseCost.
            BuyIAPText.text = localizedPrice != string.Empty ? localizedPrice : string.Format(UserService.GetUIText("USDText"), _storeProduct.PurchaseCost);
        }

        public void OnBuyButtonClick()
        {
            SoundManager.PlayButtonGeneral();

            if (_storeProduct.PurchaseType == "IAP")
            {
                // With CheatBuyIAP set, the pack is granted without any store call: the purchase
                // count is updated, then the rewards are given, then the earn panel is
                // initialised.
                if (UserService.CheatBuyIAP)
                {
                    UserService.UpdatePurchaseCount(_storeProduct.StoreProductId);
                    UserService.EarnRewardGroup(_storeProduct.RewardGroup, false);
                    ViewManager.EarnPanelView.Init(_storeProduct);
                }
                else
                {
                    // IsPurchasing lives on the store product panel and is set before Purchase, so
                    // a repeat tap while a purchase is under way starts nothing.
                    if (!ViewManager.StoreProductPanelView.IsPurchasing)
                    {
                        ViewManager.StoreProductPanelView.IsPurchasing = true;
                        SC.Resolve<IAPService>().Purchase(_storeProduct.Sku);
                    }
                }
            }
            else
            {
                // Non-IAP packs cost PurchaseType currency, and PurchaseCost is truncated to an
                // int (12.9 becomes 12, for example). The spend, the reward and the earn panel all
                // happen only inside the callback.
                ViewManager.CheckCanSpendCurrency(_storeProduct.PurchaseType, (int)_storeProduct.PurchaseCost, () =>
                {
                    UserService.SpendCurrency(_storeProduct.PurchaseType, (int)_storeProduct.PurchaseCost);
                    UserService.UpdatePurchaseCount(_storeProduct.StoreProductId);
                    UserService.EarnRewardGroup(_storeProduct.RewardGroup, false);
                    ViewManager.EarnPanelView.Show(true);
                    ViewManager.EarnPanelView.Init(_storeProduct);
                });
            }
        }
    }
}
