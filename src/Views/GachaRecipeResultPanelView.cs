/*
 * A result panel where the confirm and serve handlers both play the general button sound and then
 * just close it.
 */
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class GachaRecipeResultPanelView : BasePanelView
    {
        public Button ConfirmButton;
        public Button ServeButton;

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }

        public void OnServeButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }
    }
}
