/*
 * Runs the options panel: its buttons open other panels, and when cheats are enabled a grid of
 * debug actions changes player data and saves it. Init must run each time the panel opens. It
 * resets the reset-confirm counter, refreshes every cheat label, ties the notice badges to flags
 * on UserData and scrolls the content back to the top. Navigation handlers play a sound and record
 * a first-open stat. They then either open a panel on top of this one or close it behind a fast
 * blackout overlay. Cheat handlers call UpdateUsedCheat before they change any state and save
 * their edits through the Dao classes.
 */
using System;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using Melsatra;

using DG.Tweening;

using GooglePlayGames;

using QUARENEX.Business;
using QUARENEX.Controllers;
using QUARENEX.Models;
using QUARENEX.Services;


namespace QUARENEX.Views
{
	public class OptionPanelView : BasePanelView
	{
		/// <summary>
		/// Each service is resolved lazily through SC.TryResolve on first access. If resolution
		/// fails the field stays null, so every later access tries again and callers must allow for
		/// null, as the store button does.
		/// </summary>
		SocialService _SocialService;
		protected SocialService SocialService
		{
			get
			{
				if(_SocialService == null)
				{
					SC.TryResolve<SocialService>(out _SocialService);
				}
				return _SocialService;
			}
		}

		QUARENEXFacebookService _FacebookService;
		protected QUARENEXFacebookService FacebookService
		{
			get
			{
				if(_FacebookService == null)
				{
					SC.TryResolve<QUARENEXFacebookService>(out _FacebookService);
				}
				return _FacebookService;
			}
		}

		IAPService _IAPService;
		protected IAPService IAPService
		{
			get
			{
				if(_IAPService == null)
				{
					SC.TryResolve<IAPService>(out _IAPService);
				}
				return _IAPService;
			}
		}

		/// <summary>
		/// CheatGrid is shown or hidden in Init from EnableCheat in the current application
		/// details; the Text fields below are the labels the Refresh methods rewrite.
		/// </summary>
		[Header("Cheat")]
		public GameObject CheatGrid;
		public Text CurrentLevelText;
		public Text CheatIAPText;
		public Text CheatForceShinyText;
		public Text CheatShowHintText;
		public Text CheatSkipVideoText;
		public Text CheatEventSeatCooldownText;
		public Text ToggleTriggerEventIdText;
		public Text ResetText;
		/// <summary>
		/// Counts taps on the reset button: 0 means the next tap only arms it, any other value
		/// means the next tap resets the game. Init sets it back to 0, so an armed reset does not
		/// survive reopening the panel.
		/// </summary>
		int _resetCount;

		/// <summary>
		/// Badge objects whose visibility follows UserData flags through the Update*Notice methods.
		/// </summary>
		public GameObject MailNotice;
		public GameObject FBRewardNotice;
		public GameObject DailyBonusNotice;

		public Button GooglePlayButton;

		public OptionPanelView()
		{

		}

		public void Init()
		{
			// Releases what earlier AddDisposable calls registered, so opening the panel again
			// does not stack a second copy of each subscription below.
			ClearDisposables();

			ViewManager.ShowAnimatedBackground("Blue", 2);

			_resetCount = 0;
			ResetText.text = "Reset Game!";

			InvokeCommitDatabase();

			// The cheat labels are refreshed even when the grid is hidden, so they are already
			// correct if it is shown.
			CheatGrid.SetActive(ProjectApplicationDetails.CurrentDetails.EnableCheat);
			RefreshCurrentDinerLevelText();
			RefreshCheatIAPText();
			RefreshCheatForceShinyText();
			RefreshCheatShowHintText();
			RefreshCheatEventSeatCooldownText();
			RefreshCheatSkipVideoText();
			RefreshToggleTriggerEventIdText();

			// The mail badge is watched through two subscriptions, HasUserRefund here and
			// HasServerMail below, because UpdateMailNotice ORs both flags. The direct call after
			// each subscription sets the badge from the value at open time.
			AddDisposable(PropertyWeakSubscription.Subscribe<UserData, bool>
				(
					UserService.UserData,
					() => UserService.UserData.HasUserRefund,
					UpdateMailNotice
				));
			UpdateMailNotice();

			AddDisposable(PropertyWeakSubscription.Subscribe<UserData, bool>
				(
					UserService.UserData,
					() => UserService.UserData.HasServerMail,
					UpdateMailNotice
				));
			UpdateMailNotice();

			AddDisposable(PropertyWeakSubscription.Subscribe<UserData, bool>
				(
					UserService.UserData,
					() => UserService.UserData.HasFBReward,
					UpdateFBRewardNotice
				));
			UpdateFBRewardNotice();

			AddDisposable(PropertyWeakSubscription.Subscribe<UserData, bool>
				(
					UserService.UserData,
					() => UserService.UserData.HasDailyBonus,
					UpdateDailyBonusNotice
				));
			UpdateDailyBonusNotice();

			// Puts the scroll content back at the top: the first VerticalLayoutGroup in the
			// children gets its anchored y set to 0 while x is kept.
			var contentRect = GetComponentInChildren<VerticalLayoutGroup>().GetComponent<RectTransform>();
			contentRect.anchoredPosition = new Vector2(contentRect.anchoredPosition.x, 0f);

			UpdateGooglePlayButton();

			RefreshLanguage();
		}

		/// <summary>
		/// Shows the sign-in button only while SocialService is not inited. Init calls this, and so
		/// does SocialService.Init as its callback after a sign-in attempt.
		/// </summary>
		public void UpdateGooglePlayButton(bool inited = false)
		{
			GooglePlayButton.gameObject.SetActive(!SocialService.Inited);
		}

		public void UpdateMailNotice()
		{
			// One badge covers both refunds and server mail: it shows if either flag is true.
			MailNotice.SetActive(UserService.UserData.HasUserRefund || UserService.UserData.HasServerMail);
		}

		public void UpdateFBRewardNotice()
		{
			FBRewardNotice.SetActive(UserService.UserData.HasFBReward);
		}

		public void UpdateDailyBonusNotice()
		{
			DailyBonusNotice.SetActive(UserService.UserData.HasDailyBonus);
		}

		public void OnStoreProductButtonClick()		{
			SoundManager.PlayButtonGeneral();

			// With no IAP service or no products, an offline alert is shown and the method returns
			// before the first-open stat is tracked.
			if (IAPService == null || !IAPService.HasIAPProducts()) {
				ViewManager.AlertPanelView.Show(true);
				ViewManager.AlertPanelView.Init(UserService.GetUIText("EventOfflineText"));
				return;
			}

			UserService.TrackFirstOpenStats("firstopen_option_store");

			// Closing this panel and opening the store both happen inside the overlay callback, so
			// the switch takes place while the screen is blacked out.
			ViewManager.GameOverlayView.ShowFastBlackOutOverlay(() => {
				Close();

				ViewManager.StoreProductPanelView.Init("Store");
				ViewManager.StoreProductPanelView.Show(true);
			});
		}

		public void OnCookbookButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			UserService.TrackFirstOpenStats("firstopen_option_recipe");

			ViewManager.GameOverlayView.ShowFastBlackOutOverlay(() => {
				Close();

				// Show comes before Init here. This is the reverse of the store path, so keep the
				// existing order when editing.
				ViewManager.RecipeIndexPanelView.Show(true);
				ViewManager.RecipeIndexPanelView.Init();

				ViewManager.HUDView.ToggleMenu("Cook", true);
			});
		}
		/// <summary>
		/// Profile, mail, settings, what's new, invite, daily bonus and more-games open directly on
		/// top without closing this panel or using the blackout overlay.
		/// </summary>
		public void OnProfileButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			UserService.TrackFirstOpenStats("firstopen_option_profile");

			ViewManager.ProfilePanelView.Show(true);
			ViewManager.ProfilePanelView.Init();
		}


		public void OnIngredientButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			UserService.TrackFirstOpenStats("firstopen_option_ingredient");

			ViewManager.GameOverlayView.ShowFastBlackOutOverlay(() => {
				Close();

				ViewManager.HUDView.ToggleMenu("None", true);

				ViewManager.IngredientPanelView.Show(true);
				ViewManager.IngredientPanelView.Init();
			});

		}
		/// <summary>
		/// Unlike the other blackout paths, this one hands off to the HUD tool panel instead of
		/// opening a panel view itself.
		/// </summary>
		public void OnToolButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			UserService.TrackFirstOpenStats("firstopen_option_tool");

			ViewManager.GameOverlayView.ShowFastBlackOutOverlay(() => {
				Close();

				ViewManager.HUDView.ShowToolPanel();
			});
		}


		public void OnServeMailButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			UserService.TrackFirstOpenStats("firstopen_option_mailbox");

			ViewManager.ServerMailPanelView.Show(true);
			ViewManager.ServerMailPanelView.Init();
		}

		public void OnSettingButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			UserService.TrackFirstOpenStats("firstopen_option_setting");

			ViewManager.SettingPanelView.Show(true);
			ViewManager.SettingPanelView.Init();
		}

		public void OnWhatsNewButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			UserService.TrackFirstOpenStats("firstopen_option_whatsnew");

			ViewManager.WhatsNewPanelView.Show(true);
			ViewManager.WhatsNewPanelView.Init();
		}

		public void OnFBInviteButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			ViewManager.FBInviteRewardPanelView.Show(true);
			ViewManager.FBInviteRewardPanelView.Init();
		}

		public void OnInstagramButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			Application.OpenURL("https://social.example/diner-game/");
		}

		public void OnDailyBonusButtonClick() {

			SoundManager.PlayButtonGeneral();

			ViewManager.DailyBonusPanelView.Show(true);
			ViewManager.DailyBonusPanelView.Init();
		}

		public void OnMoreGameButtonClick() {
			SoundManager.PlayButtonGeneral();

			ViewManager.MoreGamePanelView.Show(true);
			ViewManager.MoreGamePanelView.Init();
		}

		public void OnLeaderboardButtonClick() {
			SoundManager.PlayButtonGeneral();
		}

		public void OnGooglePlayButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			// Whether or not the user was already authenticated, and whether or not authentication
			// succeeds, SocialService.Init runs with UpdateGooglePlayButton as its callback so the
			// button can hide once the service is inited.
			if (!PlayGamesPlatform.Instance.localUser.authenticated) {

				PlayGamesPlatform.Instance.Authenticate((bool success) => {
					if (success) {
						Debug.Log("sign in play services");
					} else {
						Debug.Log("not sign in play services");
					}

					SocialService.Init(UpdateGooglePlayButton);
				}, true);

			} else {
				Debug.Log("We're already signed in play services");
				SocialService.Init(UpdateGooglePlayButton);
			}
		}

		/// <summary>
		/// Fixed cheat grants: 50000 coins here, 10000 gems, 10000 cash and 5 magic powder in the
		/// handlers below.
		/// </summary>
		public void OnEarnCoinButtonClick() {
			SoundManager.PlayButtonGeneral();

			UserService.UpdateUsedCheat();

			UserService.EarnCoin(50000);
		}

		public void OnEarnGemButtonClick() {
			SoundManager.PlayButtonGeneral();

			UserService.UpdateUsedCheat();

			UserService.EarnGem(10000);
		}

		public void OnEarnCashButtonClick() {
			SoundManager.PlayButtonGeneral();

			UserService.UpdateUsedCheat();

			UserService.EarnCash(10000);
		}

		public void OnEarnMagicPowderButtonClick() {
			SoundManager.PlayButtonGeneral();

			UserService.UpdateUsedCheat();
			
			UserService.EarnMagicPowder(5);
		}

		/// <summary>
		/// Does nothing without a server event or a next reward. It adds 100 points, then opens the
		/// event panel and the reward panel once the total reaches the next reward's requirement.
		/// Example: 450 points against a 500 requirement becomes 550, so the reward list from
		/// CheckCollectEventReward is shown.
		/// </summary>
		public void OnEarnEventPointButtonClick() {
			SoundManager.PlayButtonGeneral();

			if (!UserService.HasServerEvent()) {
				return;
			}

			if (UserService.UserData.NextEventReward == null) {
				return;
			}

			UserService.UpdateUsedCheat();

			UserService.EarnEventPoint(100);

			if (UserService.UserData.UserEventPoint >= UserService.UserData.NextEventReward.RequireEventPoint) {

				ViewManager.EventPanelView.Show(true);
				ViewManager.EventPanelView.Init();

				var collectRewardList = UserService.CheckCollectEventReward();

				ViewManager.EventRewardPanelView.Show(true);
				ViewManager.EventRewardPanelView.Init(collectRewardList);
			}
		}

		public void OnCompleteEventQuestButtonClick() {
			SoundManager.PlayButtonGeneral();

			if (!UserService.HasServerEvent()) {
				return;
			}

			UserService.UpdateUsedCheat();

			//get recipe which already unlocked and was in event recipe pool
			var serverEventRecipe = 
				(from x in UserService.UserRecipeDict.Values
				 where x.IsUnlocked
				 where x.Recipe.EventId == UserService.UserData.ServerEventId
					|| UserService.EventRecipePoolList.Any(y => y.RecipeId == x.RecipeId && y.EventId == UserService.UserData.ServerEventId)
				select x
			).FirstOrDefault();

			if (serverEventRecipe == null) {
				return;
			}

			// Only challenge slots that still have a challenge recipe and are not completed are
			// filled. Every one of them gets the same recipe found above, and the method returns
			// earlier if no such recipe exists.
			var userEventChallengeRecipeList = 
				from x in UserService.UserEventChallengeRecipeList
				where x.EventChallengeRecipe != null
				where x.Completed == false
				select x;

			foreach (var userEventChallengeRecipe in userEventChallengeRecipeList) {

				UserService.AssignEventChallengeRecipe(userEventChallengeRecipe, serverEventRecipe);
			}

			UserService.UpdateHasCompletedEventQuest();

			// The event panel is re-initialised only if it is already visible, so its quest state
			// shows the change without opening it.
			if (ViewManager.EventPanelView.gameObject.activeSelf) {
				ViewManager.EventPanelView.Init();
			}
		}
	
		/// <summary>
		/// Writes zero straight into the four currency fields and saves, skipping the Earn methods
		/// the grant cheats use.
		/// </summary>
		public void OnResetCurrencyButtonClick() {
			SoundManager.PlayButtonGeneral();

			UserService.UpdateUsedCheat();

			UserService.UserData.UserCoin = 0;
			UserService.UserData.UserGem = 0;
			UserService.UserData.UserCash = 0;
			UserService.UserData.UserMagicPowder = 0;

			UserDataDao.Save(UserService.UserData);
		}

		public void OnToggleTriggerEventIdButtonClick() {

			UserService.UpdateUsedCheat();

			UserService.ToggleCheatTriggerEventId();
			RefreshToggleTriggerEventIdText();
		}

		/// <summary>
		/// Label shows which trigger event id the toggle currently points at, as read back from
		/// UserService.
		/// </summary>
		public void RefreshToggleTriggerEventIdText() {
			ToggleTriggerEventIdText.text = ("Toggle Trigger Event Current: " + UserService.CheatTriggerEventId.ToString());
		}

		public void OnTriggerEventButtonClick() {
			SoundManager.PlayButtonGeneral();

			UserService.UpdateUsedCheat();

			var triggerEvent = UserService.GetTriggerEvent(UserService.CheatTriggerEventId);

			// When the event can be triggered, this panel closes first. The scene overlay then
			// switches to the map type of the event's scene whose SceneType is "Intro", and First
			// throws if the list has no such scene. The trigger panel opens only in the overlay
			// callback.
			if (UserService.CanTriggerEvent(triggerEvent)) {

				Close();

				Debug.Log("trigger event " + UserService.CheatTriggerEventId);

				var triggerEventSceneList = UserService.GetTriggerEventSceneList(triggerEvent.TriggerEventId);

				ViewManager.GameOverlayView.ShowSwitchSceneOverlay(() => {
					ViewManager.TriggerEventPanelView.Show(true);
					ViewManager.TriggerEventPanelView.Init(triggerEvent);
				}, triggerEventSceneList.First(x => x.SceneType == "Intro").MapType, true);
			} else {
				Debug.Log("can not trigger event "  + UserService.CheatTriggerEventId);
			}
		}
	
		public void OnTriggerFoodQuizButtonClick() {
			SoundManager.PlayButtonGeneral();

			UserService.UpdateUsedCheat();

			// Forces NPC 1 with no remaining appear time and saves it before CanStartFoodQuiz, so
			// the check sees the forced NPC.
			UserService.UserData.CurrentNpcId = 1;
			UserService.UserData.CurrentNpc = UserService.GetNpc(UserService.UserData.CurrentNpcId);

			UserService.UserData.NpcAppearRemainTime = 0;

			UserDataDao.Save(UserService.UserData);

			if (UserService.CanStartFoodQuiz()) {

				Close();

				ViewManager.FoodQuizPanelView.Show(true);
				ViewManager.FoodQuizPanelView.Init(1);

			} else {
				Debug.LogWarning("no record found in FoodQuizConfig after missing the chance to trigger npc event/no npc event at current diner level " + UserService.UserData.DinerLevel);
			}

		}

		public void OnShowNpcButtonClick() {
			SoundManager.PlayButtonGeneral();

			UserService.UpdateUsedCheat();
		
			UserService.UserData.CurrentNpc = UserService.GetRandomNpc();
			// GetRandomNpc may return null, in which case the stored id is set to 0.
			UserService.UserData.CurrentNpcId = (UserService.UserData.CurrentNpc == null ? 0 : UserService.UserData.CurrentNpc.NpcId);

			UserService.UserData.NpcAppearRemainTime = 0;

			UserDataDao.Save(UserService.UserData);
		}

		public void OnAddIngredientButtonClick() {

			UserService.UpdateUsedCheat();

			// Each ingredient already unlocked at the current diner level gains one unit and is
			// saved; higher-level ingredients are left as they are.
			foreach (var userIngredient in UserService.UserIngredientList) {

				if (userIngredient.Ingredient.UnlockDinerLevel <= UserService.UserData.DinerLevel) {
					userIngredient.Quantity ++;
					UserIngredientDao.Save(userIngredient);
				}
			}
		}

		public void OnForceNextDinerLevelButtonClick() {

			// The null check stops the level-up at max level. OnNextDinerLevelButtonClick makes
			// the same check itself.
			if (UserService.UserData.NextDinerLevel == null) {
				return;
			}

			UserService.UpdateUsedCheat();

			var userData = UserService.UserData;

			UserService.DinerLevelUp();

			//因為要不要播動畫要看新手導覽的進度來決定，如果加說明再播得補判斷
			userData.ShowDinerLevelUp = false;
			UserDataDao.Save(userData);

			#region Reset shop
			// Every shop gacha gets its energy reset after the level change.
			foreach (var userShopGacha in UserService.UserShopGachaList) {
				UserService.ResetShopGachaEnergy(userShopGacha);
			}
			#endregion

			// Up to level 5, every non-event recipe unlocked by the new level is unlocked and
			// raised to rating 1. Recipes already rated keep their rating.
			if (userData.DinerLevel <= 5) {
				
				// DinerLevel already holds the new level here, so recipes unlocked by it are
				// included. Example: going from 3 to 4 picks locked non-event recipes with
				// UnlockDinerLevel up to 4.
				var unlockRecipeList = 
					from userRecipe in UserService.UserRecipeDict.Values
					where userRecipe.Recipe.UnlockDinerLevel <= userData.DinerLevel
					where userRecipe.IsUnlocked == false
					where userRecipe.Recipe.EventId == 0
					select userRecipe;

				foreach (var userRecipe in unlockRecipeList) {
					userRecipe.ShowHint = true;
					userRecipe.IsUnlocked = true;
					if (userRecipe.Rating < 1) {
						userRecipe.Rating ++;

						// A recipe going from rating 0 to 1 gets FV set to rating 1's RequireFV,
						// and its next rating is looked up with Rating + 1.
						userRecipe.FV = UserService.GetRecipeRating(userRecipe.Rating).RequireFV;
						userRecipe.CurrentRecipeRating = UserService.GetRecipeRating(userRecipe.Rating);
						userRecipe.NextRecipeRating = UserService.GetRecipeRating(userRecipe.Rating + 1);
					}
					UserRecipeDao.Save(userRecipe);
				}
			}

			// Reaching exactly level 5 also unlocks and equips one fixed customization.
			if (userData.DinerLevel == 5) {
				
				var userCustomization = UserService.GetUserCustomization(1701);
				UserService.UnlockUserCustomization(userCustomization, true);
				UserService.AssignUserCustomization(userCustomization);
			}

			// The label and HUD notices are refreshed last, after all unlocks have been saved.
			RefreshCurrentDinerLevelText();
			ViewManager.HUDView.RefreshNewUpgradeNotice();
			ViewManager.HUDView.RefreshNewCustomizationNotice();

			ViewManager.HUDView.UpdateChefChallengeProgress();
		}

		/// <summary>
		/// Its own null check returns before UpdateUsedCheat at max level. It then runs the forced
		/// level-up, closes this panel, sets the level-up flag to true and opens the level-up
		/// panel. The flag must be set after the call because that method sets it to false.
		/// </summary>
		public void OnNextDinerLevelButtonClick() {

			if (UserService.UserData.NextDinerLevel == null) {
				return;
			}

			UserService.UpdateUsedCheat();

			OnForceNextDinerLevelButtonClick();

			Close();

			//因為要不要播動畫要看新手導覽的進度來決定，如果加說明再播得補判斷
			var userData = UserService.UserData;
			userData.ShowDinerLevelUp = true;
			UserDataDao.Save(userData);

			ViewManager.DinerLevelUpPanelView.Show(true);
			ViewManager.DinerLevelUpPanelView.Init();
		}

		public void OnCompleteChefChallengeButtonClick() {
			
			UserService.UpdateUsedCheat();

			// Each slot that has a challenge recipe gets a random recipe unlocked at the current
			// diner level. Ordering by SecureRandom.value and taking First picks one at random,
			// and First throws if no recipe qualifies. The slot is then marked completed and
			// saved.
			foreach (var userChefChallengeRecipe in UserService.UserChefChallengeRecipeList) {

				if (userChefChallengeRecipe.ChefChallengeRecipe != null) {

					//unlocked recipe only
					userChefChallengeRecipe.Recipe = 
						(from x in UserService.RecipeDict.Values
						 where x.UnlockDinerLevel <= UserService.UserData.DinerLevel
						 orderby SecureRandom.value
						 select x
						).First();

					userChefChallengeRecipe.RecipeId = userChefChallengeRecipe.Recipe.RecipeId;

					userChefChallengeRecipe.Completed = true;
					UserChefChallengeRecipeDao.Save(userChefChallengeRecipe);
				}
			}

			// Switches to the "Kitchen" scene; this panel closes and the chef challenge transition
			// opens inside the overlay callback.
			ViewManager.GameOverlayView.ShowSwitchSceneOverlay(() => {
				Close();

				ViewManager.ChefChallengeTransitionOverlayView.Show(true);
				ViewManager.ChefChallengeTransitionOverlayView.Init();
			}, "Kitchen", false);
		}

		public void RefreshCurrentDinerLevelText() {
			CurrentLevelText.text = "Diner Level +1(No Panel)\r\nNow: Lv " + UserService.UserData.DinerLevel;
		}

		/// <summary>
		/// Each tap unlocks every recipe available at the current diner level and raises its rating
		/// by one, up to 5. Example: rating 3 becomes 4 with FV set to rating 4's RequireFV, while
		/// a recipe at 5 is left unchanged and not saved.
		/// </summary>
		public void OnAllRecipeRatingUpButtonClick() {

			UserService.UpdateUsedCheat();

			var userRecipeList = 
				from x in UserService.UserRecipeDict.Values
				where x.Recipe.UnlockDinerLevel <= UserService.UserData.DinerLevel
				select x;

			foreach (var userRecipe in userRecipeList) {

				if (!userRecipe.IsUnlocked) {
					userRecipe.ShowHint = true;
					userRecipe.IsUnlocked = true;
				}

				if (userRecipe.Rating < 5) {
					userRecipe.Rating ++;

					userRecipe.FV = UserService.GetRecipeRating(userRecipe.Rating).RequireFV;
					userRecipe.CurrentRecipeRating = UserService.GetRecipeRating(userRecipe.Rating);
					userRecipe.NextRecipeRating = UserService.GetRecipeRating(userRecipe.Rating + 1);
					UserRecipeDao.Save(userRecipe);
				}
			}

			// Achievements are initialised again after the ratings change.
			UserService.InitUserAchievement();

		}

		public void OnResetFoodButtonClick() {

			UserService.UpdateUsedCheat();

			// Every ingredient, whatever its unlock level, is set to zero and saved.
			foreach (var userIngredient in UserService.UserIngredientList) {
				userIngredient.Quantity = 0;
				UserIngredientDao.Save(userIngredient);
			}
		}

		public void OnRefreshShopButtonClick() {

			UserService.UpdateUsedCheat();

			UserService.RefreshShop();
		}

		public void OnCheatDailyBonusButtonClick() {

			UserService.UpdateUsedCheat();

			// Sets the daily bonus cooldown to 10 and saves it.
			UserService.UserData.DailyBonusCooldownTime = 10;
			UserDataDao.Save(UserService.UserData);
		}

		public void OnResetFBInviteButtonClick() {
			UserService.UpdateUsedCheat();
			FacebookService.ResetInvite();
		}

		public void OnSkipStarterPackButtonClick() {
			UserService.UpdateUsedCheat();
			UserService.TimeoutUserStarterPack(true);

			// UpdateServerEvent runs only if timing out the starter pack left it in the "Cooldown"
			// action type.
			if (UserService.UserStarterPack.ActionType == "Cooldown") {
				UserService.UpdateServerEvent();
			}
		}

		public void OnSkipAllStarterPackButtonClick() {
			UserService.UpdateUsedCheat();
			var us = UserService.UserStarterPack;

			// Jumps straight to config 4 with no product, no remaining time, the "Cooldown" action
			// and Purchased set, then saves it and updates the server event.
			us.StarterPackConfigId = 4; //last one
			us.StoreProduct = null;
			us.ActionRemainTime = 0;
			us.ActionType = "Cooldown";
			us.Purchased = true;

			UserStarterPackDao.Save(us);

			UserService.UpdateServerEvent();
		}

		public void OnEventPackTimeButtonClick() {
			UserService.UpdateUsedCheat();
			// The remaining time is set only when CanShowEventPack allows it; 24 * 3600 + 30 is
			// 86430.
			if (UserService.CanShowEventPack()) {
				//24 hour 30 sec
				UserService.UserData.EventPackRemainTime = 24 * 3600 + 30;
				UserDataDao.Save(UserService.UserData);
			}
		}

		public void OnUnlockAllToolButtonClick() {

			UserService.UpdateUsedCheat();

			// Only locked tools whose unlock level is at or below the current diner level are
			// unlocked. IsNew is cleared so they do not raise the new-upgrade notice that is
			// refreshed afterwards.
			var allUserTool =
				from x in UserService.UserToolDict.Values
				where x.IsUnlocked == false
				where x.Tool.UnlockDinerLevel <= UserService.UserData.DinerLevel
				select x;

			foreach (var userTool in allUserTool) {

				UserService.UnlockUserTool(userTool, true);

				userTool.IsNew = false;
				UserToolDao.Save(userTool);
			}

			ViewManager.HUDView.RefreshNewUpgradeNotice();
		}

		public void OnUnlockAllCustomizationButtonClick() {

			UserService.UpdateUsedCheat();

			// Same rule as tools: locked customizations available at the current level are
			// unlocked, lose their new flag and are saved before the notice is refreshed.
			var allUserCustomization =
				from x in UserService.UserCustomizationDict.Values
				where x.IsUnlocked == false
				where x.Customization.UnlockDinerLevel <= UserService.UserData.DinerLevel
				select x;

			foreach (var userCustomization in allUserCustomization) {

				UserService.UnlockUserCustomization(userCustomization, true);

				userCustomization.IsNew = false;
				UserCustomizationDao.Save(userCustomization);
			}

			ViewManager.HUDView.RefreshNewCustomizationNotice();
		}

		public void OnAddFBInviteCountButtonClick() {
			UserService.UpdateUsedCheat();

			// Rewards with a non-zero InviteState are counted before 5 accepts are added. The
			// count plus 5 is then passed on, so 2 becomes 7.
			var currentInviteCount =
				(from x in UserService.UserFBInviteRewardDict.Values
				 where x.InviteState != 0
				 select x
				).Count();

			UserService.UpdateFBInviteAcceptCount(5);

			UserService.CheckUpdateFBInviteReward(currentInviteCount + 5);
		}

		/// <summary>
		/// Each cheat toggle flips a flag in UserService and then rewrites its label from the
		/// flag's new value; the Refresh methods read the flag rather than keeping their own copy.
		/// </summary>
		public void OnCheatIAPButtonClick() {

			UserService.UpdateUsedCheat();

			UserService.ToggleCheatBuyIAP();
			RefreshCheatIAPText();
		}

		public void RefreshCheatIAPText() {
			CheatIAPText.text = UserService.CheatBuyIAP ? "Cheat buy IAP: on" : "Cheat buy IAP: off";
		}

		public void OnCheatSkipVideoButtonClick() {

			UserService.UpdateUsedCheat();

			UserService.ToggleCheatSkipVideo();
			RefreshCheatSkipVideoText();
		}
		public void RefreshCheatSkipVideoText() {
			CheatSkipVideoText.text = UserService.CheatSkipVideo ? "Skip Video: on" : "Skip Video: off";
		}

		public void OnCheatEventSeatCooldownText() {

			UserService.UpdateUsedCheat();

			UserService.ToggleCheatEventSeatCooldown();
			RefreshCheatEventSeatCooldownText();
		}

		public void RefreshCheatEventSeatCooldownText() {
			CheatEventSeatCooldownText.text = UserService.CheatEventSeatCooldown ? "Event Seat Fast Cooldown: on" : "Event Seat Fast Cooldown: off";
		}

		public void OnCheatForceShinyButtonClick() {

			UserService.UpdateUsedCheat();

			UserService.ToggleCheatForceShiny();
			RefreshCheatForceShinyText();
		}

		public void RefreshCheatForceShinyText() {
			CheatForceShinyText.text = UserService.CheatForceShiny ? "Force Shiny: on" : "Force Shiny: off";
		}

		public void OnCheatShowHintButtonClick() {

			UserService.UpdateUsedCheat();

			UserService.ToggleCheatShowHint();
			RefreshCheatShowHintText();
		}

		public void RefreshCheatShowHintText() {
			CheatShowHintText.text = UserService.CheatShowHint ? "Recipe show hint: on" : "Recipe show hint: off";
		}

		public void OnResetButtonClick() {
			SoundManager.PlayButtonGeneral();

			// The first tap arms the reset and changes the label. A later tap finds the
			// "ProjectRoot" object by name and calls ResetGame on it.
			if (_resetCount == 0) {
                _resetCount++;
                ResetText.text = "Tap again to Reset!";
            } else {
                GameObject.Find("ProjectRoot").GetComponent<ProjectRoot>().ResetGame();
            }
		}

		public override void Close()
		{
			// Hides the animated background that Init showed, then runs the base close.
			ViewManager.HideAnimatedBackground();
			base.Close();
		}
	}
}
