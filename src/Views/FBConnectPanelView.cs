/*
 * Panel with a connect container; confirm plays the general click and closes it.
 */
using UnityEngine;

namespace QUARENEX.Views
{
    public class FBConnectPanelView : BasePanelView
    {
        public GameObject ConnectContainer;

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }
    }
}
