using UnityEngine.UI;
using QUARENEX.Business;
using QUARENEX.Models;

namespace QUARENEX.Views
{
    /// <summary>
    /// One daily buy slot of the shop: the ingredient, its quantity and price, or the bought mark.
    /// </summary>
    public class ShopBuyElementView : BaseElementView
    {
        public Image IngredientIcon;
        public Text IngredientNameText;
        public Text QuantityText;
        public Image CurrencyIcon;
        public Text PriceText;
        public Button BuyButton;
        public Text BoughtText;

        public UserShopSlot UserShopSlot { get; set; }

        public void Init(UserShopSlot userShopSlot)
        {
            UserShopSlot = userShopSlot;
            var shopBuyConfig = UserShopSlot.ShopBuyConfig;
            // A slot that drew no config has nothing to sell.
            if (shopBuyConfig == null)
            {
                BuyButton.gameObject.SetActive(false);
                return;
            }
            IngredientIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetIngredient(shopBuyConfig.IngredientId).Icon);
            IngredientNameText.text = UserService.GetOtherText("IngredientName", shopBuyConfig.IngredientId);
            QuantityText.text = "x" + shopBuyConfig.Quantity;
            CurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + shopBuyConfig.UnlockType.ToLower());
            PriceText.text = Converters.ShortenNumberText(shopBuyConfig.UnlockRequireAmount);
            ViewManager.UpdateBuyCurrencyText(PriceText, shopBuyConfig.UnlockType);
            BuyButton.gameObject.SetActive(!UserShopSlot.IsBought);
            CurrencyIcon.gameObject.SetActive(!UserShopSlot.IsBought);
            PriceText.gameObject.SetActive(!UserShopSlot.IsBought);
            BoughtText.gameObject.SetActive(UserShopSlot.IsBought);
            RefreshLanguage();
        }

        public override void RefreshLanguage()
        {
            BoughtText.text = UserService.GetUIText("ShopBoughtText");
        }

        public void OnBuyButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            if (!UserService.CanEarnIngredient())
            {
                ViewManager.IngredientFullPanelView.Show();
                ViewManager.IngredientFullPanelView.Init();
                return;
            }
            ViewManager.ShopSlotPanelView.Show();
            ViewManager.ShopSlotPanelView.Init(UserShopSlot, OnBought);
        }

        /// <summary>
        /// Runs once the slot panel let the purchase through: pays the price (a video or a cost of
        /// 0 pays nothing), grants the ingredients and marks the slot bought.
        /// </summary>
        private void OnBought()
        {
            var shopBuyConfig = UserShopSlot.ShopBuyConfig;
            if (shopBuyConfig.UnlockType != "Video" && shopBuyConfig.UnlockRequireAmount > 0)
            {
                UserService.SpendCurrency(shopBuyConfig.UnlockType, shopBuyConfig.UnlockRequireAmount);
            }
            UserService.EarnIngredient(shopBuyConfig.IngredientId, shopBuyConfig.Quantity);
            UserShopSlot.IsBought = true;
            UserShopSlotDao.Save(UserShopSlot);
            Init(UserShopSlot);
        }
    }
}
