/*
 * Shows one customization in a list and keeps it in sync: Init sets the static layout and event
 * frame, and Resubscribe fills the texts, watches the unlocked and new flags and sets the lock
 * overlay by unlock type. UpdateEquippedState is called with the equipped id to set the frame and
 * button state. A click marks the item read, then equips it when unlocked or opens the buy panel
 * when locked.
 */
using UnityEngine;
using UnityEngine.UI;

using QUARENEX.Business;

namespace QUARENEX.Views
{
	public class DecorationElementView : BaseElementView
	{
		public UserCustomization UserCustomization { get; set; }

		public Button DecorationButton;
		public Image EquippedBackground;
		public Image DecorationIcon;
		public Text DecorationNameText;
		public GameObject NewIcon;
		public GameObject SkillIcon;
		public Text DecorationDescriptionText;
		public GameObject CurrencyContainer;
		public Image CurrencyIcon;
		public Text CurrencyText;
		public GameObject LockedContainer;
		public Image LockedDecorationIcon;
		public Text LockedDecorationNameText;
		public Text LockedText;
		public GameObject EventFrame;
		public Image EventIcon;

		private bool _equipped;

		public void Init(UserCustomization userCustomization)
		{
			UpdateScrollRect();

			UserCustomization = userCustomization;

			// Items without a bonus hide the skill icon and move the description to (10, -62) at
			// width 340 to use the freed space.
			if (string.IsNullOrEmpty(UserCustomization.Customization.BonusType))
			{
				SkillIcon.gameObject.SetActive(false);
				var textRect = DecorationDescriptionText.GetComponent<RectTransform>();
				textRect.anchoredPosition = new Vector2(10f, -62f);
				textRect.SetWidth(340f);
			}

			if (UserCustomization.Customization.UnlockType == "Event")
			{
				EventFrame.SetActive(true);
				EventIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_event_" + UserCustomization.Customization.UnlockReferenceId);
			}
			else
			{
				EventFrame.SetActive(false);
			}

			var customizationSprite = ViewManager.GetCustomizationSprite(userCustomization.CustomizationId);
			// Locked and unlocked layouts share one sprite.
			DecorationIcon.sprite = LockedDecorationIcon.sprite = customizationSprite;

			Resubscribe();
		}

		public void Resubscribe()
		{
			// Drops earlier subscriptions first, so calling Resubscribe again does not stack
			// handlers.
			ClearDisposables();

			var customizationName = UserService.GetOtherText("CustomizationName", UserCustomization.CustomizationId);
			LockedDecorationNameText.text = DecorationNameText.text = customizationName;
			DecorationDescriptionText.text = ViewManager.GetCustomizationDescription(UserCustomization);

			AddDisposable(Melsatra.PropertyWeakSubscription.Subscribe<UserCustomization, bool>(UserCustomization, () => UserCustomization.IsUnlocked, OnIsUnlockedChanged));
			// Each handler is also called once straight away, so the view matches the current
			// values before any change arrives.
			OnIsUnlockedChanged();

			AddDisposable(Melsatra.PropertyWeakSubscription.Subscribe<UserCustomization, bool>(UserCustomization, () => UserCustomization.IsNew, OnIsNewChanged));
			OnIsNewChanged();

			switch (UserCustomization.Customization.UnlockType)
			{
				case "Coin":
				case "Gem":
				case "Cash":

					CurrencyText.text = Converters.ShortenNumberText(UserCustomization.Customization.UnlockCurrencyAmount);
					CurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + UserCustomization.Customization.UnlockType.ToLower());
					ViewManager.UpdateCurrencyText(CurrencyText, UserCustomization.Customization.UnlockType);
					// Currency items are locked only when the diner level is too low and the item
					// is not unlocked: level 4 against unlock level 6 shows the lock.
					LockedContainer.gameObject.SetActive(UserService.UserData.DinerLevel < UserCustomization.Customization.UnlockDinerLevel && !UserCustomization.IsUnlocked);
					LockedText.text = string.Format(UserService.GetUIText("ReachLevelText"), UserCustomization.Customization.UnlockDinerLevel);

					break;

				case "Event":

					LockedContainer.gameObject.SetActive(!UserCustomization.IsUnlocked);
					if (UserService.IsEventPackCustomization(UserCustomization.Customization))
					{
						LockedText.text = string.Format(UserService.GetUIText("EventIAPLockedText"), UserService.GetOtherText("EventName", UserCustomization.Customization.UnlockReferenceId));
					}
					else
					{
						LockedText.text = string.Format(UserService.GetUIText("EventLockedText"), UserService.GetOtherText("EventName", UserCustomization.Customization.UnlockReferenceId));
					}
					// Event and FBInvite items have no price, so the currency container is hidden
					// here, after the unlocked sync above.
					CurrencyContainer.gameObject.SetActive(false);

					break;

				case "FBInvite":

					LockedContainer.gameObject.SetActive(!UserCustomization.IsUnlocked);
					LockedText.text = UserService.GetUIText("FBInviteLockedText");
					CurrencyContainer.gameObject.SetActive(false);

					break;

				default:

					// Other unlock types never show the lock overlay.
					LockedContainer.gameObject.SetActive(false);
					break;
			}
		}

		public void UpdateEquippedState(int customizationId)
		{
			// Only the item whose id matches the passed id counts as equipped; every other item
			// gets the plain frame.
			_equipped = UserCustomization.CustomizationId == customizationId;
			EquippedBackground.sprite = _equipped ? ViewManager.UIAtlas.GetSprite("button_brown_select") : ViewManager.UIAtlas.GetSprite("button_brown_frame");

			UpdateDecorationButton();
		}

		public void OnIsUnlockedChanged()
		{
			CurrencyContainer.gameObject.SetActive(!UserCustomization.IsUnlocked);
		}

		public void OnIsNewChanged()
		{
			// The new badge waits until the diner level reaches the unlock level: a new item
			// unlocking at level 8 stays unbadged at level 5.
			NewIcon.gameObject.SetActive(UserCustomization.IsNew && !(UserCustomization.Customization.UnlockDinerLevel > UserService.UserData.DinerLevel));

			UpdateDecorationButton();
		}

		private void UpdateDecorationButton()
		{
			// An equipped item stays clickable while its new badge shows, so a click can still
			// mark it read.
			DecorationButton.enabled = !_equipped || NewIcon.gameObject.activeSelf;
		}

		public void OnDecorationButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			// Marks the item read and refreshes the HUD notice before either branch, so locked
			// items clear their badge too.
			UserService.ReadUserCustomization(UserCustomization);
			ViewManager.HUDView.RefreshNewCustomizationNotice();

			if (UserCustomization.IsUnlocked)
			{
				if (!_equipped)
				{
					UserService.AssignUserCustomization(UserCustomization);
				}
			}
			else
			{
				// Locked items open the buy panel, which is filled before it is shown.
				ViewManager.BuyCustomizationPanelView.Init(UserCustomization);
				ViewManager.BuyCustomizationPanelView.Show(true);
			}
		}
	}
}
