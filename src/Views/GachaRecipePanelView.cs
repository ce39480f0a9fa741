/*
 * A panel with three sub-containers for dish info, magic powder info and tools. Each close handler
 * plays the close sound and hides only its own container, so the panel and the other containers
 * stay as they are.
 */
using UnityEngine;

namespace QUARENEX.Views
{
    public class GachaRecipePanelView : BasePanelView
    {
        public GameObject DishInfoContainer;
        public GameObject MagicPowderInfoContainer;
        public GameObject ToolContainer;

        public void OnCloseDishInfoContainerButtonClick()
        {
            SoundManager.PlayButtonClose();
            DishInfoContainer.SetActive(false);
        }

        public void OnCloseMagicPowderInfoContainerButtonClick()
        {
            SoundManager.PlayButtonClose();
            MagicPowderInfoContainer.SetActive(false);
        }

        public void OnCloseToolContainerButtonClick()
        {
            SoundManager.PlayButtonClose();
            ToolContainer.SetActive(false);
        }
    }
}
