/*
 * Fills the profile panel with the player's name and diner level from UserService.UserData, then
 * refreshes its language text.
 */
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class ProfilePanelView : BasePanelView
    {
        public Text NameText;
        public Text DinerLevelText;

        public void Init()
        {
            NameText.text = UserService.UserData.Name;
            DinerLevelText.text = UserService.UserData.DinerLevel.ToString();
            RefreshLanguage();
        }
    }
}
