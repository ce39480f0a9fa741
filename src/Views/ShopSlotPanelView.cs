/*
 * Confirmation popup for a single shop slot. It shows the ingredient, the quantity offered and the
 * quantity already owned, and picks an action from the slot's unlock type and amount: a paid buy
 * button, a free button, or a video button. Init stores the slot and a callback and must run
 * before any button is used. The buy path and the video path both run that callback and then
 * Close. The ad service is resolved lazily; if no ad service is found or no ad is available, the
 * no-ads panel opens.
 */
using System;
using QUARENEX.Business;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class ShopSlotPanelView : BasePanelView
    {
        private Melsatra.AdsService.IAdsService _AdsService;
        protected Melsatra.AdsService.IAdsService AdsService
        {
            // Resolved on first access. If TryResolve finds nothing, the field stays null and
            // resolution is retried on the next access.
            get
            {
                if (_AdsService == null)
                {
                    Melsatra.SC.TryResolve(out _AdsService);
                }
                return _AdsService;
            }
        }

        public Text TitleText;
        
        public GameObject IngredientContainer;
        public Image IngredientIcon;
        public Text IngredientRarityText;
        public Text IngredientQuantityText;
        public Text OwnedIngredientQuantityText;
        
        public Button BuyButton;
        public Image BuyButtonBackground;
        public Image BuyCurrencyIcon;
        public Text BuyCurrencyAmountText;
        
        public Button VideoButton;
        public Button FreeButton;

        private Action _callback;
        private string _unlockType;
        private int _unlockRequireAmount;
        /// <summary>
        /// Stops a second ad from being requested during the same Init. It is reset to false on
        /// every Init.
        /// </summary>
        private bool _adsWatched = false;

        public UserShopSlot UserShopSlot { get; set; }

        public void Init(UserShopSlot userShopSlot, Action callback)
        {
            UserShopSlot = userShopSlot;
            _callback = callback;
            _adsWatched = false;
            IngredientContainer.SetActive(UserShopSlot.ShopBuyConfig != null);
            // A slot with no buy config has nothing to sell, so no buy button is shown.
            if (UserShopSlot.ShopBuyConfig == null)
            {
                VideoButton.gameObject.SetActive(false);
                FreeButton.gameObject.SetActive(false);
                BuyButton.gameObject.SetActive(false);
                return;
            }
            var userIngredient = UserService.GetUserIngredient(UserShopSlot.ShopBuyConfig.IngredientId);
            // The title is a localized format string filled with the ingredient's localized name,
            // looked up by its id.
            TitleText.text = string.Format(UserService.GetUIText("BuyShopSlotPanelText1"), UserService.GetOtherText("IngredientName", userIngredient.IngredientId));
            ViewManager.UpdateRarityText(IngredientRarityText, userIngredient.Ingredient.Rarity);
            IngredientIcon.sprite = ViewManager.UIAtlas.GetSprite(userIngredient.Ingredient.Icon);
            IngredientQuantityText.text = "x" + UserShopSlot.ShopBuyConfig.Quantity.ToString();
            OwnedIngredientQuantityText.text = userIngredient.Quantity.ToString();
            _unlockType = UserShopSlot.ShopBuyConfig.UnlockType;
            _unlockRequireAmount = UserShopSlot.ShopBuyConfig.UnlockRequireAmount;
            // The currency icon name is built from the unlock type, so "Gem" becomes "icon_gem".
            BuyCurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + _unlockType.ToLower());
            BuyCurrencyAmountText.text = Converters.ShortenNumberText(_unlockRequireAmount);
            ViewManager.UpdateBuyCurrencyText(BuyCurrencyAmountText, _unlockType);
            // For non-video types, an amount of 0 shows the free button and a positive amount
            // shows the buy button. A negative amount shows neither.
            if (_unlockType != "Video")
            {
                VideoButton.gameObject.SetActive(false);
                FreeButton.gameObject.SetActive(_unlockRequireAmount == 0);
                BuyButton.gameObject.SetActive(_unlockRequireAmount > 0);
                // For non-gem currencies, the button is disabled and greyed when unaffordable. Gem
                // stays enabled and purple, leaving the affordability check to
                // CheckCanSpendCurrency at click time.
                if (_unlockType != "Gem")
                {
                    var canSpendCurrency = UserService.CanSpendCurrency(_unlockType, _unlockRequireAmount);
                    BuyButton.enabled = canSpendCurrency;
                    BuyButtonBackground.sprite = ViewManager.UIAtlas.GetSprite(canSpendCurrency ? "button_blue_2" : "button_grey_2");
                }
                else
                {
                    BuyButton.enabled = true;
                    BuyButtonBackground.sprite = ViewManager.UIAtlas.GetSprite("button_purple_2");
                }
            }
            else
            {
                VideoButton.gameObject.SetActive(true);
                FreeButton.gameObject.SetActive(false);
                BuyButton.gameObject.SetActive(false);
            }
            RefreshLanguage();
        }

        public override void OnCloseButtonClick()
        {
            // Closing a video offer records the stat "0"; the stat "1" is recorded when an ad
            // actually starts.
            if (_unlockType == "Video")
            {
                UserService.TrackStats("shopbuy_video", "0");
            }
            base.OnCloseButtonClick();
        }
        
        public void OnBuyButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // The caller's callback and Close run only inside the callback given to
            // CheckCanSpendCurrency.
            ViewManager.CheckCanSpendCurrency(_unlockType, _unlockRequireAmount, () =>
            {
                _callback();
                Close();
            });
        }
        
        public void OnVideoButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Debug.Log(AdsService);
            // With CheatSkipVideo set, the reward is granted without playing an ad.
            if (UserService.CheatSkipVideo)
            {
                HandleAdsWatched();
            }
            else if (AdsService == null || !AdsService.HasAds(ProjectApplicationDetails.CurrentDetails.DefaultAdZoneKey))
            {
                ViewManager.NoAdsPanelView.Show();
                ViewManager.NoAdsPanelView.Init();
            }
            else
            {
                if (!_adsWatched)
                {
                    UserService.TrackStats("shopbuy_video", "1");
                    _adsWatched = true;
                    SoundManager.Pause();
                    // Sound is paused for the ad and resumed in its completion callback. The
                    // reward is granted whatever value played has.
                    AdsService.PlayAd(ProjectApplicationDetails.CurrentDetails.DefaultAdZoneKey, (bool played) =>
                    {
                        SoundManager.Resume();
                        HandleAdsWatched();
                    });
                }
            }
        }

        private void HandleAdsWatched()
        {
            // Counts one video toward the "WatchVideo" achievement, then runs the caller's
            // callback and closes the popup.
            UserService.UpdateAchievementAmount("WatchVideo", 1);
            _callback();
            Close();
        }
    }
}
