/*
 * A single card on the shop matching board, shown through two images flipped by scaling their X
 * axis between 0 and 1: Block is the face-down side and Background is the face-up side.
 * ResetLayout clears the card for a new round, and UpdateItemInfo puts an ingredient or currency
 * icon on it. A click reveals the card only once the "PatternHintDialog" tutorial is done and the
 * ShopMatchPanelView reports that attempts remain. After the reveal, the card is handed to the
 * panel's CheckUnlockItem. Init must run before any click, because it supplies the panel reference
 * that the click uses.
 */
using UnityEngine;
using UnityEngine.UI;
using QUARENEX.Services;
using DG.Tweening;

namespace QUARENEX.Views
{
    public class ShopMatchTileView : BaseElementView
    {
        /// <summary>
        /// Null means the card hides no prize. UpdateItemInfo sets it and ResetLayout clears it. A
        /// revealed card with null plays the incorrect-card sound instead of the select sound.
        /// </summary>
        public GachaItemInfo GachaItemInfo;

        public CanvasGroup ItemButton;
        public Image Background;
        public Image ItemIcon;
        public Image Block;

        /// <summary>
        /// Taken from ViewManager in Init and dereferenced without a null check in
        /// OnItemButtonClick.
        /// </summary>
        private ShopMatchPanelView _parent;

        public void Init()
        {
            _parent = ViewManager.ShopMatchPanelView;
        }

        /// <summary>
        /// Set true as soon as a reveal starts, and set false by ResetLayout and
        /// PlayFlipBackAnimation. ShowWithoutAnimation changes only the scales and leaves this flag
        /// untouched.
        /// </summary>
        public bool Shown { get; set; }

        /// <summary>
        /// Returns the tile to an empty state so it can be reused for a new round. Once the
        /// "FinishDialog" tutorial is done it starts face-up, as the board is shown before every
        /// tile flips back; before that it starts face-down.
        /// </summary>
        public void ResetLayout()
        {
            GachaItemInfo = null;
            Shown = false;
            // These three steps undo the fade, the upward move and the deactivation that
            // DisappearAnimation leaves behind.
            ItemButton.alpha = 1;
            ItemButton.gameObject.SetActive(true);
            ItemButton.transform.localPosition = Vector3.zero;
            ItemIcon.gameObject.SetActive(false);
            if (UserService.IsTutorialFinished("FinishDialog"))
            {
                Block.transform.localScale = new Vector3(0, 1, 1);
                Background.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {          
                Block.transform.localScale = new Vector3(1, 1, 1);
                Background.transform.localScale = new Vector3(0, 1, 1);
            }
            // Both sprites are reset because UpdateItemInfo replaces the Background sprite with
            // the ingredient card face.
            Block.sprite = ViewManager.UIAtlas.GetSprite("shop_match_card_big");
            Background.sprite = ViewManager.UIAtlas.GetSprite("shop_gacha_card_empty");
        }

        public void UpdateItemInfo(GachaItemInfo gachaItemInfo)
        {
            GachaItemInfo = gachaItemInfo;
            ItemIcon.gameObject.SetActive(true);
            // Ingredient prizes use the ingredient's own icon at 60x60. Otherwise the sprite name
            // is built from the currency type, so "Gem" becomes "icon_gem", shown at 50x50.
            if (GachaItemInfo.Ingredient != null)
            {
                ItemIcon.sprite = ViewManager.UIAtlas.GetSprite(GachaItemInfo.Ingredient.Icon);
                ItemIcon.GetComponent<RectTransform>().SetSize(new Vector2(60, 60));
            }
            else
            {
                ItemIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + GachaItemInfo.CurrencyType.ToLower());
                ItemIcon.GetComponent<RectTransform>().SetSize(new Vector2(50, 50));
            }
            Background.sprite = ViewManager.UIAtlas.GetSprite("shop_gacha_card_ingredient");
        }

        public void OnItemButtonClick()
        {
            if (!UserService.IsTutorialFinished("PatternHintDialog"))
            {
                return;
            }
            // The Shown check stops a face-up card from being revealed a second time.
            if (!Shown && _parent.HasAttemptCountAndItem())
            {
                if (GachaItemInfo == null)
                {
                    SoundManager.Play("SFX_card_incorrect");
                }
                else
                {
                    SoundManager.Play("SFX_card_select");
                }
                // CheckUnlockItem runs after Block has collapsed but before Background starts
                // growing back.
                PlayShowAnimation(() =>
                {
                    _parent.CheckUnlockItem(this);
                });
            }
        }

        public void PlayShowAnimation(System.Action callback = null)
        {
            // The UI blocker is held only while Block collapses (0.1 s), so no other card can be
            // tapped mid-flip. Shown is set at once, so this card ignores further taps.
            ViewManager.GameOverlayView.ShowUIBlocker();
            Shown = true;
            Block.transform.DOScaleX(0, 0.1f).OnComplete(() =>
            {
                ViewManager.GameOverlayView.HideUIBlocker();
                if (callback != null)
                {
                    callback();
                }
                Background.transform.DOScaleX(1, 0.1f);
            });
        }

        public void ShowWithoutAnimation()
        {
            Block.transform.localScale = new Vector3(0, 1, 1);
            Background.transform.localScale = new Vector3(1, 1, 1);
        }

        public void PlayFlipBackAnimation()
        {
            Shown = false;
            // Background stays visible for 1 s, shrinks in 0.1 s, and then Block grows back in 0.1
            // s. Shown is cleared immediately, before any of this movement starts.
            Background.transform.DOScaleX(0, 0.1f).SetDelay(1f).OnComplete(() =>
            {
                Block.transform.DOScaleX(1, 0.1f);
            });
        }

        public void PlayDisappearAnimation()
        {
            StartCoroutine(DisappearAnimation());         
        }


        private System.Collections.IEnumerator DisappearAnimation()
        {
            // WaitForSecondsRealtime ignores Time.timeScale. After 1 s the card fades and rises 50
            // units over 0.2 s, and it is deactivated only after a second 0.2 s wait, once both
            // tweens have finished.
            yield return new WaitForSecondsRealtime(1f);
            ItemButton.DOFade(0, 0.2f).SetEase(Ease.InQuad);
            ItemButton.transform.DOLocalMoveY(50, 0.2f).SetEase(Ease.OutQuad, 1f);
            yield return new WaitForSecondsRealtime(0.2f);
            ItemButton.gameObject.SetActive(false);
        }

        public void Hide()
        {
            ItemButton.gameObject.SetActive(false);
        }
    }
}
