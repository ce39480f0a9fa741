/*
 * Init fills the panel from one customization row and keeps that row. The buy click checks the
 * spend, and only on success pays, unlocks and assigns that same row, then closes.
 */
using UnityEngine.UI;
using QUARENEX.Business;

namespace QUARENEX.Views
{
    /// <summary>
    /// Offers one locked customization for its price; buying unlocks and equips it. Event and
    /// invite items, and items above the diner level, have no buy button.
    /// </summary>
    public class BuyCustomizationPanelView : BasePanelView
    {
        public Image CustomizationIcon;
        public Text NameText;
        public Text DescriptionText;
        public Image CurrencyIcon;
        public Text PriceText;
        public Button BuyButton;

        /// <summary>
        /// Set by Init; the buy click reads it, so Init must run before the button can be pressed.
        /// </summary>
        private UserCustomization _userCustomization;

        public void Init(UserCustomization userCustomization)
        {
            _userCustomization = userCustomization;
            var customization = userCustomization.Customization;
            CustomizationIcon.sprite = ViewManager.GetCustomizationSprite(userCustomization.CustomizationId);
            NameText.text = UserService.GetOtherText("CustomizationName", userCustomization.CustomizationId);
            DescriptionText.text = ViewManager.GetCustomizationDescription(userCustomization);
            // The sprite name is built from the lower-cased unlock type, so "Gem" looks up
            // "icon_gem".
            CurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + customization.UnlockType.ToLower());
            PriceText.text = Converters.ShortenNumberText(customization.UnlockCurrencyAmount);
            // Runs after the shortened number is written, adjusting that text for the currency
            // type.
            ViewManager.UpdateBuyCurrencyText(PriceText, customization.UnlockType);
            // The button shows only for the three currency unlock types when the level requirement
            // is met. With UnlockType "Gem", UnlockDinerLevel 4 and diner level 3, it stays
            // hidden.
            BuyButton.gameObject.SetActive((customization.UnlockType == "Coin" || customization.UnlockType == "Gem" || customization.UnlockType == "Cash")
                && customization.UnlockDinerLevel <= UserService.UserData.DinerLevel);
            RefreshLanguage();
        }

        public void OnBuyButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            var customization = _userCustomization.Customization;
            // The spend, unlock, assign and close run only if CheckCanSpendCurrency invokes this
            // callback. Otherwise the panel stays open and nothing is charged.
            ViewManager.CheckCanSpendCurrency(customization.UnlockType, customization.UnlockCurrencyAmount, () =>
            {
                UserService.SpendCurrency(customization.UnlockType, customization.UnlockCurrencyAmount);
                UserService.UnlockUserCustomization(_userCustomization, true);
                UserService.AssignUserCustomization(_userCustomization);
                Close();
            });
        }
    }
}
