/*
 * Renders one purchasable event pack. The pack shows up to two special rewards (tools,
 * customizations or buffs) drawn with animators or icons, one ordinary reward with its amount, the
 * product name, localized prices and a discount. Init reads the store product and the player's
 * purchase record, lays out the rewards once, then calls Resubscribe, which fills the text and
 * watches PurchaseCount to switch between the buy and purchased states. In the editor, or when
 * CheatBuyIAP is set, buying grants the rewards directly; otherwise it goes through the IAP
 * service, guarded by the store panel's IsPurchasing flag.
 */
using QUARENEX.Business;
using QUARENEX.Services;
using Melsatra;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class EventPackElementView : BaseElementView
    {
        public GameObject ActiveContainer;
        [Space]
        public Text StoreProductNameText;
        public Text DiscountValueText;
        /// <summary>
        /// The special-reward lists are parallel and indexed 0 and 1 by position in
        /// _specialRewardList.
        /// </summary>
        public List<RectTransform> SpecialRewardRectList;
        public List<Image> SpecialRewardIconList;
        public List<PetAnimator> PetAnimatorList;
        public List<ToolAnimator> ToolAnimatorList;
        public RectTransform PlusRect;
        public RectTransform NormalRewardRect;
        public Image NormalRewardIcon;
        public Text NormalRewardAmountText;
        public Text BundleValueText;
        public Text DiscountText;
        public Text BuyIAPText;
        public GameObject PurchasedContainer;

        /// <summary>
        /// Special rewards in display order; the two detail buttons index straight into this list.
        /// </summary>
        private List<Reward> _specialRewardList;
        private StoreProduct _storeProduct;
        private UserStoreProduct _userStoreProduct;

        public void Init(EventPackConfig eventPackConfig)
        {
            UpdateScrollRect();
            _storeProduct = UserService.GetStoreProduct(eventPackConfig.StoreProductId);
            _userStoreProduct = UserService.GetUserStoreProduct(eventPackConfig.StoreProductId);
            var rewardList = UserService.GetRewardList(_storeProduct.RewardGroup);
            // Keeps only Customization, Tool and Buff rewards and sorts them by type name in
            // descending order, so a Tool comes before a Customization and a Customization before
            // a Buff.
            _specialRewardList = rewardList.Where(x => x.RewardType == "Customization" || x.RewardType == "Tool" || x.RewardType == "Buff")
                .OrderByDescending(x => x.RewardType).ToList();
            // A count other than 1 or 2 only logs a warning; the loop below still shows at most
            // two.
            if (_specialRewardList.Count != 1 && _specialRewardList.Count != 2)
            {
                Debug.LogWarning("event pack: wrong number of special items found for reward group " + _storeProduct.RewardGroup);
            }
            // With a single special reward, the reward, the plus sign and the normal reward move
            // to fixed positions for a one-item row; with two rewards the prefab positions stay.
            if(_specialRewardList.Count == 1)
            {
                SpecialRewardRectList[0].anchoredPosition = new Vector2(-116f, 20f);
                PlusRect.anchoredPosition = new Vector2(0f, 30f);
                NormalRewardRect.anchoredPosition = new Vector2(116f, 24f);
            }
            for (int i = 0; i < 2; i++)
            {
                if (i >= _specialRewardList.Count)
                {
                    SpecialRewardRectList[i].gameObject.SetActive(false);
                }
                else
                {
                    SpecialRewardRectList[i].gameObject.SetActive(true);
                    switch (_specialRewardList[i].RewardType)
                    {
                        case "Tool":
                            var tool = UserService.GetTool(_specialRewardList[i].RewardReferenceId);
                            ToolAnimatorList[i].Init(tool, "UIIdle", true);
                            ToolAnimatorList[i].gameObject.SetActive(true);
                            PetAnimatorList[i].gameObject.SetActive(false);
                            SpecialRewardIconList[i].gameObject.SetActive(false);
                            break;
                        case "Customization":
                            ToolAnimatorList[i].gameObject.SetActive(false);
                            var customization = UserService.GetCustomization(_specialRewardList[i].RewardReferenceId);
                            // KitchenPet customizations are shown animated through PetAnimator;
                            // other customizations are shown as a static sprite.
                            if (customization.CustomizationType == "KitchenPet")
                            {
                                SpecialRewardIconList[i].gameObject.SetActive(false);
                                PetAnimatorList[i].gameObject.SetActive(true);
                                PetAnimatorList[i].Init(_specialRewardList[i].RewardReferenceId, "Ready", true);
                            }
                            else
                            {
                                SpecialRewardIconList[i].gameObject.SetActive(true);
                                PetAnimatorList[i].gameObject.SetActive(false);
                                SpecialRewardIconList[i].sprite = ViewManager.GetCustomizationSprite(_specialRewardList[i].RewardReferenceId);
                            }
                            break;
                        case "Buff":
                            var buff = UserService.GetBuff(_specialRewardList[i].RewardReferenceId);
                            // Buffs use BigIcon here rather than Icon.
                            SpecialRewardIconList[i].sprite = ViewManager.UIAtlas.GetSprite(buff.BigIcon);
                            ToolAnimatorList[i].gameObject.SetActive(false);
                            PetAnimatorList[i].gameObject.SetActive(false);
                            SpecialRewardIconList[i].gameObject.SetActive(true);
                            break;
                    }
                }
            }
            // The normal reward is the first reward of any other type; its type name also builds
            // the icon name, e.g. "Gem" gives "icon_gem".
            var normalReward = rewardList.FirstOrDefault(x => x.RewardType != "Customization" && x.RewardType != "Tool" && x.RewardType != "Buff");
            NormalRewardIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + normalReward.RewardType.ToLower());
            NormalRewardAmountText.text = Converters.ShortenNumberText(normalReward.RewardAmount);
            ViewManager.UpdateCurrencyText(NormalRewardAmountText, normalReward.RewardType);
            Resubscribe();
        }

        /// <summary>
        /// Called from Init and again by the panel when it reopens. Each price prefers the store's
        /// localized string and falls back to the USDText format with PurchaseCost when that string
        /// is null or empty. BundleValueSku refers to another product whose price is shown as the
        /// bundle value.
        /// </summary>
        public void Resubscribe()
        {
            StoreProductNameText.text = UserService.GetOtherText("StoreProductName", _storeProduct.StoreProductId);
            var bundleValueProduct = UserService.GetStoreProductBySku(_storeProduct.BundleValueSku);
            var localizedPrice = UserService.IAPService.GetProductLocalizedString(_storeProduct.Sku);
            BuyIAPText.text = !string.IsNullOrEmpty(localizedPrice) ? localizedPrice : string.Format(UserService.GetUIText("USDText"), _storeProduct.PurchaseCost);
            var bundleValueLocalizedPrice = UserService.IAPService.GetProductLocalizedString(bundleValueProduct.Sku);
            BundleValueText.text = !string.IsNullOrEmpty(bundleValueLocalizedPrice) ? bundleValueLocalizedPrice : string.Format(UserService.GetUIText("USDText"), bundleValueProduct.PurchaseCost);
            DiscountText.text = _storeProduct.DiscountText + " OFF";
            AddDisposable(PropertyWeakSubscription.Subscribe
                <UserStoreProduct, int>(_userStoreProduct, () => _userStoreProduct.PurchaseCount, OnPurchaseCountChanged));
            OnPurchaseCountChanged();
            RefreshLanguage();
        }

        public void OnPurchaseCountChanged()
        {
            // Exactly one container is visible: the buy section before any purchase, and the
            // purchased marker after one.
            ActiveContainer.SetActive(_userStoreProduct.PurchaseCount == 0);
            PurchasedContainer.SetActive(_userStoreProduct.PurchaseCount > 0);
        }

        /// <summary>
        /// Buttons 1 and 2 open the details of special rewards 0 and 1.
        /// </summary>
        public void OnSpecialButton1Click()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.RewardDetailPanelView.Show();
            ViewManager.RewardDetailPanelView.Init(_specialRewardList[0]);
        }

        public void OnSpecialButton2Click()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.RewardDetailPanelView.Show();
            ViewManager.RewardDetailPanelView.Init(_specialRewardList[1]);
        }

        public void OnBuyButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // Grants the rewards locally and increments PurchaseCount, which fires
            // OnPurchaseCountChanged through the subscription.
            if (Application.isEditor || UserService.CheatBuyIAP)
            {
                UserService.UpdatePurchaseCount(_storeProduct.StoreProductId);
                UserService.EarnRewardGroup(_storeProduct.RewardGroup);
                ViewManager.AlertPanelView.Show();
                ViewManager.AlertPanelView.Init(UserService.GetUIText("BundlePurchaseSuccessText"));
                SoundManager.Play("SFX_reward");
            }
            else if (!ViewManager.StoreProductPanelView.IsPurchasing)
            {
                // IsPurchasing is shared through the store panel, so a second tap while a purchase
                // is pending does nothing.
                ViewManager.StoreProductPanelView.IsPurchasing = true;
                SC.Resolve<IAPService>()
                    .Purchase(_storeProduct.Sku);
            }
        }
    }
}
