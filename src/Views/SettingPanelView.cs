/*
 * A settings panel whose language sub-container starts hidden at every Init and is hidden again by
 * its close handler.
 */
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

        public void OnCloseLanguageButtonClick()
        {
            SoundManager.PlayButtonClose();
            LanguageContainer.SetActive(false);
        }
    }
}
