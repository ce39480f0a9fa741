/*
 * Fills a reward card from a GachaItemInfo. An ingredient reward shows the ingredient icon, a
 * rarity label and an "x" quantity. A currency reward shows a localized name, a shortened amount
 * and a currency icon. With neither, the card hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using QUARENEX.Business;
using QUARENEX.Services;

namespace QUARENEX.Views {
    public class ShopGachaResultView : BaseElementView {
        public Text RewardTypeText;
        public Image IngredientIcon;
        public Image CurrencyIcon;
        public Text RewardAmountText;
        public GameObject BonusFrame;

        public void Init(GachaItemInfo gachaItemInfo, bool withBonus = false) {
            // This check comes first, so an item carrying both an ingredient and a currency type
            // is shown as an ingredient.
            if (gachaItemInfo != null && gachaItemInfo.Ingredient != null) {
                gameObject.SetActive(true);
                ViewManager.UpdateRarityText(RewardTypeText, gachaItemInfo.Ingredient.Rarity);
                IngredientIcon.sprite = ViewManager.UIAtlas.GetSprite(gachaItemInfo.Ingredient.Icon);
                IngredientIcon.gameObject.SetActive(true);
                RewardAmountText.text = "x" + gachaItemInfo.IngredientQuantity;
                CurrencyIcon.gameObject.SetActive(false);
                BonusFrame.SetActive(withBonus);
            }
            else if (gachaItemInfo != null && !string.IsNullOrEmpty(gachaItemInfo.CurrencyType)) {
                gameObject.SetActive(true);
                // Both the label key and the icon sprite name come from the currency type: the key
                // adds a "Text" suffix, and the sprite name lowercases it and adds an "icon_"
                // prefix.
                RewardTypeText.text = UserService.GetUIText(gachaItemInfo.CurrencyType + "Text");
                RewardAmountText.text = Converters.ShortenNumberText(gachaItemInfo.CurrencyAmount);
                CurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + gachaItemInfo.CurrencyType.ToLower());
                IngredientIcon.gameObject.SetActive(false);
                CurrencyIcon.gameObject.SetActive(true);
                BonusFrame.SetActive(withBonus);
            } else {
                // A null item also lands here and simply hides the card.
                gameObject.SetActive(false);
            }
            // This runs in every branch, including the hidden one.
            RefreshLanguage();
        }
    }
}
