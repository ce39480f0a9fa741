/*
 * A panel whose upgrade sub-container is hidden by its close handler, while the panel itself stays
 * open.
 */
using UnityEngine;

namespace QUARENEX.Views
{
    public class PlayerSkillPanelView : BasePanelView
    {
        public GameObject UpgradeContainer;

        public void OnCloseUpgradeContainerButtonClick()
        {
            SoundManager.PlayButtonClose();
            UpgradeContainer.SetActive(false);
        }
    }
}
