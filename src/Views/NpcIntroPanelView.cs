/*
 * Plays an NPC's introduction: the NPC walks in and idles, a speech bubble pops in and types its
 * localized text, and then a confirm button appears. Init sets the current NPC, the music and the
 * background, then starts the PopAnimation coroutine. Confirming switches to the Kitchen scene
 * through an overlay and closes the panel inside the overlay's callback.
 */
using DG.Tweening;
using QUARENEX.Business;
using Melsatra;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class NpcIntroPanelView : BasePanelView
    {
        public RectTransform NpcRect;
        public NpcAnimator NpcAnimator;

        public CanvasGroup TopBubble;
        public Text TopBubbleText;
        public Button ConfirmButton;
        public Text ConfirmButtonText;

        /// <summary>
        /// The NPC being introduced; the coroutine builds both text keys from it.
        /// </summary>
        int _npcId;

        public void Init(int npcId)
        {
            SoundManager.PlayMusic("BG_kitchen");
            _npcId = npcId;
            UserService.ForceUpdateCurrentNpc(_npcId);
            NpcAnimator.Init(_npcId, "Walk", true);
            ViewManager.ShowAnimatedBackground("Yellow", 6);
            RefreshLanguage();
            StartCoroutine(PopAnimation());
            // The coroutine's own ResetBubble has already run; repeating it here is harmless, and
            // hides everything for this frame.
            ResetBubble();
        }

        /// <summary>
        /// Returns the bubble, its text, the NPC and the button to their hidden starting state.
        /// </summary>
        void ResetBubble()
        {
            TopBubble.alpha = 0f;
            TopBubbleText.text = string.Empty;
            NpcRect.gameObject.SetActive(false);
            ConfirmButton.gameObject.SetActive(false);
        }

        IEnumerator PopAnimation()
        {
            ResetBubble();
            yield return new WaitForSecondsRealtime(0.1f);
            NpcRect.gameObject.SetActive(true);
            // From(true) treats 450 as an offset, so the NPC slides in over three seconds from 450
            // units to the right of its placed position.
            NpcRect.DOAnchorPosX(450f, 3f).From(true);
            NpcAnimator.PlayAnimation("Walk");
            yield return new WaitForSecondsRealtime(3f);
            NpcAnimator.PlayAnimation("Idle");
            yield return new WaitForSecondsRealtime(1f);
            SoundManager.Play("SFX_speech_bubble");
            TopBubble.transform.localScale = Vector3.one * 0.8f;
            TopBubble.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack, 2f);
            TopBubble.DOFade(1f, 0.3f);
            yield return new WaitForSecondsRealtime(0.3f);
            // The text from GetTweenerText is typed at 40 characters a second, so 120 characters
            // take 3 s; the button appears two seconds after typing ends.
            string tweenerString = ViewManager.GetTweenerText(TopBubbleText, UserService.GetUIText("Npc" + _npcId + "IntroBubbleText"));
            float duration = (float)tweenerString.Length / 40f;
            TopBubbleText.DOText(tweenerString, duration).SetEase(Ease.Linear);
            yield return new WaitForSecondsRealtime(duration + 2f);
            ConfirmButton.gameObject.SetActive(true);
            ConfirmButtonText.text = UserService.GetUIText("Npc" + _npcId + "ConfirmButtonText");
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();

            // The background is hidden and the panel closed from inside the switch-scene overlay's
            // callback, not before the overlay starts.
            ViewManager.GameOverlayView.ShowSwitchSceneOverlay(() => 
            {
                ViewManager.HideAnimatedBackground();
                Close();
            }, "Kitchen", false);
        }
    }
}
