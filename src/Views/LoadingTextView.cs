/*
 * Animates a localized loading label by cycling one, two and three trailing dots every half
 * second. Init chooses the base word the same way the loading screen does, from the saved language
 * code or else the system language. It then starts the coroutine, which loops while the object
 * stays active.
 */
using Melsatra;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
namespace QUARENEX.Views
{
    public class LoadingTextView : BasePanelView
    {
        /// <summary>
        /// The base word without dots; the coroutine appends them.
        /// </summary>
        string _loadingText;
        public Text LoadingText;
        /// <summary>
        /// Dot count minus one, from 0 to 2; it is kept between coroutine runs, so a later Init
        /// continues from where the last cycle stopped.
        /// </summary>
        int _loadAnimationFrame = 0;

        public void Init()
        {
            // The language choice matches the loading screen's, but these words carry no dots
            // because the animation adds them.
            if (!PlayerPrefs.HasKey("language"))
            {
                if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    _loadingText = "載入中";
                }
                else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
                {
                    _loadingText = "载入中";
                }
                else if (Application.systemLanguage == SystemLanguage.French)
                {
                    _loadingText = "Chargement";
                }
                else if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    _loadingText = "ロード中";
                }
                else if (Application.systemLanguage == SystemLanguage.Korean)
                {
                    _loadingText = "불러오는 중";
                }
                else if (Application.systemLanguage == SystemLanguage.Thai)
                {
                    _loadingText = "กำลังโหลด";
                }
                else
                {
                    _loadingText = "Loading";
                }
            }
            else
            {
                string current_language = PlayerPrefs.GetString("language");

                if (current_language == "zhTW")
                {
                    _loadingText = "載入中";
                }
                else if (current_language == "zhCN")
                {
                    _loadingText = "载入中";
                }
                else if (current_language == "FR")
                {
                    _loadingText = "Chargement";
                }
                else if (current_language == "JP")
                {
                    _loadingText = "ロード中";
                }
                else if (current_language == "KR")
                {
                    _loadingText = "불러오는 중";
                }
                else if (current_language == "TH")
                {
                    _loadingText = "กำลังโหลด";
                }
                else
                {
                    _loadingText = "Loading";
                }
            }
            // Started only after the word is chosen, because the first pass of the loop reads
            // _loadingText at once.
            StartCoroutine(LoadingAnimation());
        }

        public IEnumerator LoadingAnimation()
        {
            // activeSelf is checked once every half second, and the loop ends at the first check
            // that finds the object inactive.
            while (gameObject.activeSelf)
            {
                switch (_loadAnimationFrame)
                {
                    case 0:
                        LoadingText.text = $"{_loadingText}.";
                        break;
                    case 1:
                        LoadingText.text = $"{_loadingText}..";
                        break;
                    case 2:
                        LoadingText.text = $"{_loadingText}...";
                        break;
                }
                // Wraps 0, 1, 2, 0, so after the frame with three dots the next frame shows one.
                _loadAnimationFrame = (_loadAnimationFrame + 1) % 3;
                // A real-time wait keeps the dots moving even when the time scale is zero.
                yield return new WaitForSecondsRealtime(0.5f);
            }
        }
    }
}
