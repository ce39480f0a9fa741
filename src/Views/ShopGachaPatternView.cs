/*
 * Shows one gacha pattern cell. Init stores the ingredient and shows its icon on an ingredient
 * card background, or hides the icon over an empty card when the ingredient is null.
 */
using UnityEngine;
using UnityEngine.UI;
using QUARENEX.Business;

namespace QUARENEX.Views {
    public class ShopGachaPatternView : BaseElementView {
        public Image Background;
        public Image IngredientIcon;
        
        public Ingredient Ingredient {get; set; }

        public void Init(Ingredient ingredient) {
            Ingredient = ingredient;
            // The icon's visibility is set before the branch, so the null case needs no separate
            // hide.
            IngredientIcon.gameObject.SetActive(Ingredient != null);
            if (Ingredient != null) {
                IngredientIcon.sprite = ViewManager.UIAtlas.GetSprite(Ingredient.Icon);
                Background.sprite = ViewManager.UIAtlas.GetSprite("shop_gacha_card_ingredient");
            }
            else {
                Background.sprite = ViewManager.UIAtlas.GetSprite("shop_gacha_card_empty");
            }
        }
    }
}
