using UnityEngine.UI;
using QUARENEX.Models;

namespace QUARENEX.Views
{
    /// <summary>
    /// Announces the new diner level; confirm clears the pending level-up flag of the save.
    /// </summary>
    public class DinerLevelUpPanelView : BasePanelView
    {
        public Text DinerLevelText;
        public Button ConfirmButton;

        public void Init()
        {
            DinerLevelText.text = UserService.UserData.DinerLevel.ToString();
            RefreshLanguage();
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            UserService.UserData.ShowDinerLevelUp = false;
            UserDataDao.Save(UserService.UserData);
            Close();
        }
    }
}
