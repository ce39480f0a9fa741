/*
 * Shows the startup loading screen: a localized loading label and two sprites that trade
 * visibility every 0.4 s. Init picks the label from the saved language code, or from the device
 * language when no code is saved, and puts the sprites in their first state. FixedUpdate then
 * alternates them. PlayCloseAnimation fades the content out and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;
using QUARENEX.Business;
using Melsatra;
using UnityEngine.Audio;
using DG.Tweening;

namespace QUARENEX.Views
{
    public class LoadingScreenView : BasePanelView
    {
        public CanvasGroup Content;

        public Image LoadingSprite;
        public Image LoadingSprite2;
        public Text LoadingText;

        private string _loadingText;

        /// <summary>
        /// Seconds left until the next sprite swap; it is reset to 0.4 after each swap.
        /// </summary>
        private float _countdown = 0.4f;

        public void Init()
        {

            // No "language" preference is saved yet, so the device language chooses the text;
            // languages not listed fall back to English.
            if (!PlayerPrefs.HasKey("language"))
            {
                if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    _loadingText = "載入中...";
                }
                else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
                {
                    _loadingText = "载入中...";
                }
                else if (Application.systemLanguage == SystemLanguage.French)
                {
                    _loadingText = "Chargement...";
                }
                else if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    _loadingText = "ロード中...";
                }
                else if (Application.systemLanguage == SystemLanguage.Korean)
                {
                    _loadingText = "불러오는 중...";
                }
                else if (Application.systemLanguage == SystemLanguage.Thai)
                {
                    _loadingText = "กำลังโหลด...";
                }
                else
                {
                    _loadingText = "Loading...";
                }
            }
            else
            {
                // A saved code takes priority over the system language; codes other than the six
                // listed fall back to English.
                string current_language = PlayerPrefs.GetString("language");

                if (current_language == "zhTW")
                {
                    _loadingText = "載入中...";
                }
                else if (current_language == "zhCN")
                {
                    _loadingText = "载入中...";
                }
                else if (current_language == "FR")
                {
                    _loadingText = "Chargement...";
                }
                else if (current_language == "JP")
                {
                    _loadingText = "ロード中...";
                }
                else if (current_language == "KR")
                {
                    _loadingText = "불러오는 중...";
                }
                else if (current_language == "TH")
                {
                    _loadingText = "กำลังโหลด...";
                }
                else
                {
                    _loadingText = "Loading...";
                }
            }

            // Starts with the first sprite opaque white and the second fully transparent, which is
            // the state FixedUpdate toggles from.
            LoadingSprite.color = new Color(1f, 1f, 1f, 1f);
            LoadingSprite2.color = new Color(0f, 0f, 0f, 0f);

            LoadingText.text = _loadingText;
        }

        public void FixedUpdate()
        {
            if (LoadingSprite == null && LoadingSprite2 == null)
            {
                return;
            }

            // Counts down by the fixed step; with a 0.02 s step, for example, a swap happens every
            // 20 fixed updates.
            _countdown -= Time.fixedDeltaTime;
            if (_countdown <= 0)
            {
                _countdown = 0.4f;

                // The first sprite's alpha sets the phase: if it is opaque, the second sprite
                // shows, and any other value switches back.
                if (LoadingSprite.color.a == 1)
                {
                    LoadingSprite.color = new Color(0f, 0f, 0f, 0f);
                    LoadingSprite2.color = new Color(1f, 1f, 1f, 1f);
                }
                else
                {
                    LoadingSprite.color = new Color(1f, 1f, 1f, 1f);
                    LoadingSprite2.color = new Color(0f, 0f, 0f, 0f);
                }
            }
        }

        /// <summary>
        /// Fades the content group to zero over one second on unscaled time, then destroys the
        /// whole screen object, so the view can't be used afterwards.
        /// </summary>
        public void PlayCloseAnimation()
        {
            {
                //play tweening animation
                Content.DOFade(0.0f, 1.0f).SetUpdate(true).OnComplete(() => Destroy(this.gameObject));
            }
        }
    }
}
