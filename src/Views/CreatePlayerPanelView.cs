/*
 * Runs the first-launch character creation as a short scripted sequence: Init hides everything and
 * fades in the gender step, and the gender buttons record the choice and reveal Next. Next applies
 * the starting head and starts the walk-in coroutine, which ends by focusing the name field. The
 * confirm buttons then show the speech bubble and save the player. The chosen gender string, held
 * in _currentGender, drives which head id is assigned, unlocked and saved. Two debug-only cheat
 * buttons bypass the flow, mark tutorials finished and close the panel.
 */
using UnityEngine;
using DG.Tweening;

using QUARENEX.Business;

namespace QUARENEX.Views
{
	public class CreatePlayerPanelView : BasePanelView
	{
		[Header("Step 1")]
		public CanvasGroup Step1Container;
		public UnityEngine.UI.Image MaleButtonBackground;
		public UnityEngine.UI.Image FemaleButtonBackground;
		public UnityEngine.UI.Button NextButton;

		[Header("Step 2")]
		public CanvasGroup Step2Container;
		public PlayerAnimator PlayerAnimator;
		public GameObject PlayerNameContainer;
		public UnityEngine.UI.InputField PlayerNameText;
		public CanvasGroup IntroBubble;
		public CanvasGroup ConfirmBubble;
		public UnityEngine.UI.Text ConfirmBubbleText;
		public UnityEngine.UI.Button ConfirmNameButton;
		public UnityEngine.UI.Button ConfirmPlayerButton;
		public UnityEngine.UI.Button SkipInitTutorialButton;
		public UnityEngine.UI.Button SkipAllTutorialButton;

		private string _currentGender;
		/// <summary>
		/// Customization ids for the starting head of each gender; the same id is assigned in
		/// OnNextButtonClick and unlocked in OnConfirmPlayerButtonClick.
		/// </summary>
		private int _maleHeadId = 106;
		private int _femaleHeadId = 102;

		public UserCustomizationSpot PlayerHead { get; set; }
		public UserCustomizationSpot PlayerBody { get; set; }
		public UserCustomizationSpot PlayerHat { get; set; }

		public void Init()
		{
			PlayerHead = UserService.GetUserCustomizationSpot("PlayerHead");
			PlayerBody = UserService.GetUserCustomizationSpot("PlayerBody");
			PlayerHat = UserService.GetUserCustomizationSpot("PlayerHat");

			PlayerAnimator.Init("Animations/SkeletonData/Player/player_SkeletonData");

			ViewManager.ShowAnimatedBackground("Yellow", 6);

			// Every step-two element starts hidden or inactive so the later coroutines can reveal
			// them one at a time.
			Step1Container.alpha = 0;
			NextButton.gameObject.SetActive(false);

			Step2Container.alpha = 0;
			IntroBubble.alpha = 0;
			ConfirmBubble.alpha = 0;
			PlayerNameContainer.SetActive(false);
			ConfirmNameButton.gameObject.SetActive(false);
			ConfirmPlayerButton.gameObject.SetActive(false);

			StartCoroutine(StepOneAnimation());

			ClearDisposables();

			// The cheat buttons need both a debug build and the cheat flag; picking a gender hides
			// them again.
			SkipInitTutorialButton.gameObject.SetActive(Debug.isDebugBuild && ProjectApplicationDetails.CurrentDetails.EnableCheat);
			SkipAllTutorialButton.gameObject.SetActive(Debug.isDebugBuild && ProjectApplicationDetails.CurrentDetails.EnableCheat);

			PlayerNameText.keyboardType = TouchScreenKeyboardType.NamePhonePad;

			RefreshLanguage();
		}

		private System.Collections.IEnumerator StepOneAnimation()
		{
			// Unscaled wait, so the delay holds even if Time.timeScale is zero.
			yield return new WaitForSecondsRealtime(1f);

			// Starts at 80% size and springs to full size with OutBack while fading in over the
			// same 0.3 seconds; the step-two bubbles reuse this pop-in.
			Step1Container.transform.localScale = Vector3.one * 0.8f;
			Step1Container.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack, 2f);
			Step1Container.DOFade(1, 0.3f);
		}

		public void OnMaleButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			_currentGender = "Male";
			MaleButtonBackground.sprite = ViewManager.UIAtlas.GetSprite("button_select");
			FemaleButtonBackground.sprite = ViewManager.UIAtlas.GetSprite("button_white");
			NextButton.gameObject.SetActive(true);
			SkipInitTutorialButton.gameObject.SetActive(false);
			SkipAllTutorialButton.gameObject.SetActive(false);

			// Male reports "1" and female reports "0" under the same stat key.
			UserService.TrackStats("create_001_choosegender", "1");
		}

		public void OnFemaleButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			_currentGender = "Female";
			MaleButtonBackground.sprite = ViewManager.UIAtlas.GetSprite("button_white");
			FemaleButtonBackground.sprite = ViewManager.UIAtlas.GetSprite("button_select");
			NextButton.gameObject.SetActive(true);
			SkipInitTutorialButton.gameObject.SetActive(false);
			SkipAllTutorialButton.gameObject.SetActive(false);

			UserService.TrackStats("create_001_choosegender", "0");
		}

		public void OnNextButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			NextButton.gameObject.SetActive(false);
			// With no gender chosen neither case matches and no head is assigned, but Next is only
			// shown after a gender button click sets _currentGender.
			switch (_currentGender)
			{
				case "Male": UserService.AssignUserCustomization(UserService.GetUserCustomization(_maleHeadId)); break;
				case "Female": UserService.AssignUserCustomization(UserService.GetUserCustomization(_femaleHeadId)); break;
			}

			PlayerAnimator.PlayAnimation("Walk", true, null, null);
			// Runs after the head assignment; the ids are read from the spots fetched in Init.
			PlayerAnimator.UpdatePlayerSkin(PlayerHead.CustomizationId, PlayerBody.CustomizationId, PlayerHat.CustomizationId);

			UserService.TrackStats("create_002_next");
			StartCoroutine(StepTwoAnimation());
		}

		private System.Collections.IEnumerator StepTwoAnimation()
		{
			yield return new WaitForSecondsRealtime(0.2f);

			var step1Rect = Step1Container.GetComponent<RectTransform>();
			// Slides the gender step 640 units left, with InBack pulling it back slightly before
			// it leaves.
			step1Rect.DOAnchorPosX(-640, 0.5f).SetEase(Ease.InBack, 1);

			var playerRect = PlayerAnimator.GetComponent<RectTransform>();
			// Puts the character at x = 450 off to the right while step two is still invisible, so
			// it can walk in from there.
			playerRect.anchoredPosition = new Vector2(450f, playerRect.anchoredPosition.y);

			yield return new WaitForSecondsRealtime(1f);

			Step2Container.alpha = 1;
			// Walks the character to x = 0 over 3 seconds; the 3-second wait below matches this
			// tween, so the idle animation starts as it arrives.
			playerRect.DOAnchorPosX(0, 3f).SetEase(Ease.Linear);

			yield return new WaitForSecondsRealtime(3f);

			PlayerAnimator.PlayAnimation("IdleUI", true, null, null);
			PlayerNameContainer.SetActive(true);
			SoundManager.Play("SFX_speech_bubble");

			IntroBubble.transform.localScale = Vector3.one * 0.8f;
			IntroBubble.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack, 2f);
			IntroBubble.DOFade(1, 0.3f);

			// Waits out the 0.3-second bubble pop-in before giving the name field keyboard focus.
			yield return new WaitForSecondsRealtime(0.4f);

			UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(PlayerNameText.gameObject, null);
		}

		public void OnInputFieldUpdated()
		{
			// Guards null or empty text before Trim; a name of only spaces, such as "   ", trims
			// to length 0 and also keeps the confirm button hidden.
			if (string.IsNullOrEmpty(PlayerNameText.text))
			{
				ConfirmNameButton.gameObject.SetActive(false);
				return;
			}

			var trimmedPlayerName = PlayerNameText.text.Trim();
			if (trimmedPlayerName.Length == 0)
			{
				ConfirmNameButton.gameObject.SetActive(false);
				return;
			}

			ConfirmNameButton.gameObject.SetActive(true);
		}

		public void OnConfirmNameButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			ConfirmNameButton.gameObject.SetActive(false);
			PlayerNameContainer.SetActive(false);

			UserService.TrackStats("create_003_confirmname");
			StartCoroutine(StepThreeAnimation());
		}

		private System.Collections.IEnumerator StepThreeAnimation()
		{
			PlayerAnimator.PlayAnimation("Happy", true, null, null);

			IntroBubble.DOFade(0, 0.2f);

			// Uses the trimmed name, the same value OnConfirmPlayerButtonClick saves, so the
			// bubble shows exactly what is stored.
			ConfirmBubbleText.text = string.Format(UserService.GetUIText("SelectCharacterPanelText4"), PlayerNameText.text.Trim());

			yield return new WaitForSecondsRealtime(0.5f);

			SoundManager.Play("SFX_speech_bubble");

			ConfirmBubble.transform.localScale = Vector3.one * 0.8f;
			ConfirmBubble.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack, 2f);
			ConfirmBubble.DOFade(1, 0.3f);

			// The final confirm button appears only after the bubble has started its pop-in.
			ConfirmPlayerButton.gameObject.SetActive(true);
		}

		public void OnConfirmPlayerButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			UserService.UpdatePlayer(PlayerNameText.text.Trim(), _currentGender);
			// The head was assigned back in OnNextButtonClick but is unlocked only here, once the
			// player confirms.
			switch (_currentGender)
			{
				case "Male": UserService.UnlockUserCustomization(UserService.GetUserCustomization(_maleHeadId), true); break;
				case "Female": UserService.UnlockUserCustomization(UserService.GetUserCustomization(_femaleHeadId), true); break;
			}
			UserService.TrackStats("create_004_go");
            // Hiding the background, closing the panel and starting the intro tutorial all happen
            // inside the overlay's callback.
            ViewManager.GameOverlayView.ShowSwitchSceneOverlay(() =>
            {
                ViewManager.HideAnimatedBackground();
                Close();

                UserService.CheckStartTutorial("IntroDialog");
            }, "Kitchen", false);
		}

		public void OnSkipInitTutorialButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			UserService.UpdateUsedCheat();
			// Uses the female head and the name "Player" with no input, then returns without the
			// scene-switch overlay.
			UserService.UnlockUserCustomization(UserService.GetUserCustomization(_femaleHeadId), true);
			UserService.AssignUserCustomization(UserService.GetUserCustomization(_femaleHeadId));
			UserService.UpdatePlayer("Player", "Female");

			// Marks tutorials finished in the order the dictionary yields them, up to and
			// including the one named FinishDialog; any that come after it stay untouched.
			foreach (var userTutorial in UserService.UserTutorialDict.Values)
			{
				userTutorial.ActionType = "Finished";
				Models.UserTutorialDao.Save(userTutorial);

				if (userTutorial.TutorialName == "FinishDialog")
				{
					break;
				}
			}

			ViewManager.HideAnimatedBackground();
			Close();
		}

		public void OnSkipAllTutorialButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			
			UserService.UpdateUsedCheat();
			UserService.UnlockUserCustomization(UserService.GetUserCustomization(_femaleHeadId), true);
			UserService.AssignUserCustomization(UserService.GetUserCustomization(_femaleHeadId));
			UserService.UpdatePlayer("Player", "Female");

			// Clears the tutorial list view's subscriptions before every tutorial is marked
			// finished.
			ViewManager.TutorialListView.ClearDisposables();
			foreach (var userTutorial in UserService.UserTutorialDict.Values)
			{
				userTutorial.ActionType = "Finished";
				Models.UserTutorialDao.Save(userTutorial);
			}

			ViewManager.HideAnimatedBackground();
			Close();
		}
	}
}
