/*
 * A confirmation panel: Init only refreshes its text, and confirming plays the button sound and
 * quits the application.
 */
using UnityEngine;

namespace QUARENEX.Views
{
    public class QuitGamePanelView : BasePanelView
    {
        public void Init()
        {
            RefreshLanguage();
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Application.Quit();
        }
    }
}
