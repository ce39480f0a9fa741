/*
 * Lists links to other games; each button plays the general click sound and asks ViewManager to
 * open its matching link.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class MoreGamePanelView : BasePanelView
    {
        /// <summary>
        /// Only refreshes localized text, since the panel has no data to bind.
        /// </summary>
        public void Init()
        {
            RefreshLanguage();
        }

        /// <summary>
        /// Each of these handlers calls the ViewManager open method named with the same code as the
        /// handler.
        /// </summary>
        public void OnTTBButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.OpenTTBLink();
        }

        public void OnEVLButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.OpenEVLLink();
        }

        public void OnREDButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.OpenREDLink();
        }

        public void OnMTDButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.OpenMTDLink();
        }

        public void OnTMTButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.OpenTMTLink();
        }
    }
}
