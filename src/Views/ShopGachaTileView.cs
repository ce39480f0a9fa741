/*
 * Drives one face-down card on the shop gacha board. ResetLayout clears its contents and shows the
 * back. An Update method then gives it an ingredient, a currency bonus or bonus coins. After the
 * pattern hint tutorial is finished, a click flips the card with a two-step scale tween and
 * reports its contents to the panel captured in Init, so Init must run before any click.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QUARENEX.Business;
using QUARENEX.Services;

namespace QUARENEX.Views {
    public class ShopGachaTileView : BaseElementView {
        public GachaItemInfo BonusItem;
        public Image Background;
        public Image ItemIcon;
        public Image Block;
        public FadeObject HintObject;

        public Ingredient Ingredient {get; set; }
        public int IngredientQuantity {get; set; }
        public int BonusCoin {get; set; }
        public bool Shown {get; set; }

        private ShopGachaPanelView _parent;

        public void Init() {
            _parent = ViewManager.ShopGachaPanelView;
        }

        public void ResetLayout(bool isEventGacha) {
            Ingredient = null;
            IngredientQuantity = 0;
            BonusItem = null;
            BonusCoin = 0;
            Shown = false;
            ItemIcon.gameObject.SetActive(false);
            // The back starts at full width and the face at zero width, and the flip tweens swap
            // these X scales.
            Block.transform.localScale = new Vector3(1f, 1f, 1f);
            Background.transform.localScale = new Vector3(0f, 1f, 1f);
            if (isEventGacha) {
                Block.sprite = ViewManager.UIAtlas.GetSprite("shop_gacha_card_event");
            }
            else {
                Block.sprite = ViewManager.UIAtlas.GetSprite("shop_gacha_card");
            }
            HintObject.enabled = false;
        }

        /// <summary>
        /// This reads Ingredient.Icon directly, so the ingredient must not be null.
        /// </summary>
        public void UpdateIngredientInfo(Ingredient ingredient, int quantity) {
            Ingredient = ingredient;
            IngredientQuantity = quantity;
            ItemIcon.gameObject.SetActive(true);
            ItemIcon.sprite = ViewManager.UIAtlas.GetSprite(Ingredient.Icon);
            // Ingredient icons are sized 60x60, while bonus and coin icons are 50x50.
            ItemIcon.GetComponent<RectTransform>().SetSize(new Vector2(60f, 60f));
        }

        public void UpdateShopGachaBonus(GachaItemInfo bonusItem) {
            BonusItem = bonusItem;
            ItemIcon.gameObject.SetActive(true);
            ItemIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + BonusItem.CurrencyType.ToLower());
            ItemIcon.GetComponent<RectTransform>().SetSize(new Vector2(50f, 50f));
        }

        public void UpdateBonusCoin(int amount) {
            BonusCoin = amount;
            ItemIcon.gameObject.SetActive(true);
            ItemIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_coin");
            ItemIcon.GetComponent<RectTransform>().SetSize(new Vector2(50f, 50f));
        }

        public void OnItemButtonClick() {
            if (!UserService.IsTutorialFinished("PatternHintDialog")) {
                return;
            }
            // A tile flips only once, and only while the panel reports attempts and items left.
            if (!Shown && _parent.HasAttemptCountAndItem()) {
                CheckHideHint();
                // A tile with no ingredient, no bonus item and no positive coin amount is a miss
                // and plays the incorrect sound.
                if (Ingredient == null && BonusItem == null && BonusCoin <= 0) {
                    SoundManager.Play("SFX_card_incorrect");
                }
                else {
                    SoundManager.Play("SFX_card_select");
                }
                // These run after the flip ends. The three content checks are independent, so a
                // tile holding several contents reports each one before a single attempt is used.
                PlayShowAnimation(() => {
                    if (Ingredient != null) {
                        _parent.CheckUnlockIngredient(Ingredient, IngredientQuantity);
                    }
                    if (BonusItem != null) {
                        _parent.CheckUnlockShopGachaBonus(BonusItem);
                    }
                    if (BonusCoin > 0) {
                        _parent.CheckUpdateBonusCoin(BonusCoin);
                    }
                    _parent.UpdateAttemptCount(false);
                    if (Ingredient != null) {
                        _parent.CheckShowHintAfterFlip(this);
                    }
                });
            }
        }

        public void PlayShowAnimation(System.Action callback = null) {
            // Input stays blocked until after the callback, so no other tap reaches the board
            // while the result is being applied.
            ViewManager.GameOverlayView.ShowUIBlocker();
            Shown = true;
            if (Ingredient != null || BonusItem != null || BonusCoin > 0) {
                Background.sprite = ViewManager.UIAtlas.GetSprite("shop_gacha_card_ingredient");
            }
            else {
                Background.sprite = ViewManager.UIAtlas.GetSprite("shop_gacha_card_empty");
            }
            // The back shrinks to zero width over 0.1s, then the face grows to full width over
            // 0.1s, making a 0.2s turn.
            Block.transform.DOScaleX(0f, 0.1f).OnComplete(() => {
                Background.transform.DOScaleX(1f, 0.1f).OnComplete(() => {
                    if (callback != null) {
                        callback();
                    }
                    ViewManager.GameOverlayView.HideUIBlocker();
                });
            });
        }

        /// <summary>
        /// Reverses the flip: the face shrinks first, then the back grows, while Shown stays true.
        /// </summary>
        public void PlayHideAnimation() {
            Shown = true;
            Background.transform.DOScaleX(0f, 0.1f).OnComplete(() => {
                Block.transform.DOScaleX(1f, 0.1f);
            });
        }

        /// <summary>
        /// The hint is enabled only on tiles that have not been flipped yet.
        /// </summary>
        public void CheckShowHint() {
            if (!Shown) {
                HintObject.enabled = true;
            }
        }

        public void CheckHideHint() {
            if (HintObject.enabled) {
                HintObject.enabled = false;
            }
        }
    }
}
