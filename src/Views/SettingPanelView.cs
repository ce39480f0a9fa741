using UnityEngine;

namespace QUARENEX.Views
{
    public class SettingPanelView : BasePanelView
    {
        public GameObject LanguageContainer;

        public void Init()
        {
            LanguageContainer.SetActive(false);
            RefreshLanguage();
        }

        public void OnLanguageButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            LanguageContainer.SetActive(true);
        }

        /// <summary>
        /// language is the saved code the loading texts read: EN, zhTW, zhCN, FR, JP, KR or TH.
        /// </summary>
        public void OnSelectLanguageButtonClick(string language)
        {
            SoundManager.PlayButtonGeneral();
            PlayerPrefs.SetString("language", language);
            LanguageContainer.SetActive(false);
            ViewManager.RefreshLanguage();
        }

        public void OnCloseLanguageButtonClick()
        {
            SoundManager.PlayButtonClose();
            LanguageContainer.SetActive(false);
        }
    }
}
