/*
 * Presents one hidden reward in the shop match panel. Init resets both containers to full scale,
 * shows the hidden face and picks the sprites. An ingredient gets its icon, a rarity-specific
 * hidden sprite and a rarity label, and anything else uses currency-type sprites. ShowReward then
 * runs a coroutine that swaps the hidden face for the item face.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QUARENEX.Services;

namespace QUARENEX.Views {
    public class ShopMatchItemElementView : BaseElementView {
        public GachaItemInfo GachaItemInfo;
        public GameObject ItemContainer;
        public Image ItemIcon;
        public GameObject HiddenContainer;
        public Image HiddenIcon;
        public Text RarityText;
        
        public bool Shown {get; set; }

        private ShopMatchPanelView _parent;

        public void Init(GachaItemInfo gachaItemInfo) {
            // A null item returns early and leaves the fields and visuals from the previous call
            // unchanged.
            if (gachaItemInfo == null) {
                return;
            }
            GachaItemInfo = gachaItemInfo;
            _parent = ViewManager.ShopMatchPanelView;
            
            // ItemContainer
            ItemContainer.transform.localScale = Vector3.one;
            ItemContainer.SetActive(false);
            
            // HiddenContainer
            HiddenContainer.transform.localScale = Vector3.one;
            HiddenContainer.SetActive(true);
            if (GachaItemInfo.Ingredient != null) {
                ItemIcon.sprite = ViewManager.UIAtlas.GetSprite(GachaItemInfo.Ingredient.Icon);
                HiddenIcon.sprite = ViewManager.UIAtlas.GetSprite("shop_match_ingredient_" + GachaItemInfo.Ingredient.Rarity);
                ViewManager.UpdateRarityText(RarityText, GachaItemInfo.Ingredient.Rarity);
                RarityText.gameObject.SetActive(true);
            }
            else {
                // Without an ingredient, CurrencyType must be set, since ToLower is called on it.
                ItemIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + GachaItemInfo.CurrencyType.ToLower());
                HiddenIcon.sprite = ViewManager.UIAtlas.GetSprite("shop_match_" + GachaItemInfo.CurrencyType.ToLower());
                RarityText.gameObject.SetActive(false);
            }
            // Sizes the hidden image to its sprite, because the hidden sprite changes with rarity
            // or currency.
            HiddenIcon.SetNativeSize();
            
            Shown = false;
        }

        public void ShowReward() {
            Shown = true;
            StartCoroutine(ShowRewardAnimation());
        }

        private IEnumerator ShowRewardAnimation() {
            // The item face starts at zero scale so it can pop in with the OutBack ease.
            ItemContainer.transform.localScale = Vector3.zero;
            ItemContainer.SetActive(true);
            // SetUpdate(true) and WaitForSecondsRealtime run the swap on unscaled time, so it
            // still finishes while Time.timeScale is zero.
            ItemContainer.transform.DOScale(1f, 0.1f).SetEase(Ease.OutBack).SetUpdate(true);
            HiddenContainer.transform.DOScale(0f, 0.1f).SetEase(Ease.Linear).SetUpdate(true);
            // Waits for both 0.1s tweens to end before the hidden face is deactivated.
            yield return new WaitForSecondsRealtime(0.1f);
            HiddenContainer.SetActive(false);
        }
    }
}
