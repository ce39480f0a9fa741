/*
 * A result panel whose confirm handler plays the general button sound, then closes it.
 */
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class FoodQuizResultPanelView : BasePanelView
    {
        public Button ConfirmButton;

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }
    }
}
