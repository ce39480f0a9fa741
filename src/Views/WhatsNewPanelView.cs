using UnityEngine;

namespace QUARENEX.Views
{
    public class WhatsNewPanelView : BasePanelView
    {
        public GameObject WhatsNewContainer;

        public void Init()
        {
            WhatsNewContainer.SetActive(true);
            RefreshLanguage();
        }

        /// <summary>
        /// The container is the whole notice, so closing it closes the panel.
        /// </summary>
        public void OnCloseWhatsNewButtonClick()
        {
            SoundManager.PlayButtonClose();
            WhatsNewContainer.SetActive(false);
            Close();
        }
    }
}
