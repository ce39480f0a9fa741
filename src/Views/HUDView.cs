/*
 * Drives the kitchen HUD from user state read through UserService. Init puts the Kitchen menu up,
 * then reads each indicator once: the customization and upgrade notices, the chef challenge count
 * and the event pack button. The Refresh and Update methods can be called again when that state
 * changes. CurrentMenuType decides which menu container is active, and at most one is, since each
 * container is compared with it separately.
 */
using System.Linq;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
using QUARENEX.Services;

namespace QUARENEX.Views
{
    /// <summary>
    /// The kitchen HUD: one menu at a time (CurrentMenuType), the notices on its buttons, the chef
    /// challenge progress and the event pack button.
    /// </summary>
    public class HUDView : BaseUIView
    {
        public GameObject KitchenMenuContainer;
        public GameObject CookMenuContainer;
        public GameObject EditMenuContainer;
        public GameObject NewCustomizationNotice;
        public GameObject NewUpgradeNotice;
        public Text ChefChallengeProgressText;
        public GameObject EventPackButton;

        public string CurrentMenuType { get; private set; }

        QUARENEXFacebookService _FacebookService;
        public QUARENEXFacebookService FacebookService
        {
            get
            {
                // While the field is null, each read tries SC.TryResolve again; once it is set,
                // the cached service is returned.
                if (_FacebookService == null)
                {
                    SC.TryResolve<QUARENEXFacebookService>(out _FacebookService);
                }
                return _FacebookService;
            }
        }

        public void Init()
        {
            ToggleMenu("Kitchen", true);
            RefreshNewCustomizationNotice();
            RefreshNewUpgradeNotice();
            UpdateChefChallengeProgress();
            UpdateEventPackButton();
            RefreshLanguage();
        }

        /// <summary>
        /// Showing a menu hides the others; hiding one leaves no menu ("None").
        /// </summary>
        public void ToggleMenu(string menuType, bool flag)
        {
            CurrentMenuType = flag ? menuType : "None";
            KitchenMenuContainer.SetActive(CurrentMenuType == "Kitchen");
            CookMenuContainer.SetActive(CurrentMenuType == "Cook");
            EditMenuContainer.SetActive(CurrentMenuType == "Edit");
        }

        public void OnCloseEditMenuButtonClick()
        {
            SoundManager.PlayButtonClose();
            ToggleMenu("Kitchen", true);
        }

        public void RefreshNewCustomizationNotice()
        {
            // Lit when any customization still flagged new is already unlocked at the player's
            // diner level; new ones above that level do not count.
            NewCustomizationNotice.SetActive(UserService.UserCustomizationDict.Values.Any(x => x.IsNew && x.Customization.UnlockDinerLevel <= UserService.UserData.DinerLevel));
        }

        public void RefreshNewUpgradeNotice()
        {
            NewUpgradeNotice.SetActive(UserService.HasNewPlayerSkill());
        }

        public void UpdateChefChallengeProgress()
        {
            // Rows without a ChefChallengeRecipe are left out of both counts: 5 rows, one of them
            // null and two completed, show 2/4.
            var challengeList = UserService.UserChefChallengeRecipeList.Where(x => x.ChefChallengeRecipe != null).ToList();
            ChefChallengeProgressText.text = challengeList.Count(x => x.Completed) + "/" + challengeList.Count;
        }

        public void UpdateEventPackButton()
        {
            EventPackButton.SetActive(UserService.CanShowEventPack());
        }

        public void OnEventPackButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // Show runs before Init, so the panel is filled after it is opened.
            ViewManager.EventPackPanelView.Show();
            ViewManager.EventPackPanelView.Init();
        }

        public void ShowToolPanel()
        {
            ViewManager.ToolPanelView.Show();
        }
    }
}
