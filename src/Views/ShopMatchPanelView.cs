/*
 * Runs one round of a tile-matching mini-game: a 4x4 board of tile views where ten tiles hide five
 * pairs of items supplied by UserService, and each flipped tile costs one step. GenerateNewBoard
 * spends energy, resets the step counters, picks the ten tiles and assigns the pairs, then
 * animates the board in. CheckUnlockItem takes each flipped tile, holds the first one of a pair in
 * _currentTileView and resolves the second through CollectAnimation or NoMatchAnimation, which
 * award the item or flip both back. When steps run out with items left, OnGameFinished can offer
 * one retry (video or gem) that adds steps; otherwise the result overlay lists the collected items
 * and whether another round can start. Most animations show the overlay UI blocker and wait in
 * real time until they finish.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;                  // use .Where(), .Select()
using System.Linq.Expressions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Melsatra;
using Melsatra.AdsService;
using QUARENEX.Business;
using QUARENEX.Services;

// =================================================================================
namespace QUARENEX.Views
{
	// =================================================================================
	// Views
	public class ShopMatchPanelView : BasePanelView
	{
		#region Services & Variables
		/// <summary>
		/// Resolved lazily on first access and cached. If resolution fails the field stays null, so
		/// the next access tries again and callers must handle null, as OnVideoRetryButtonClick
		/// does.
		/// </summary>
		private IAdsService _AdsService;
		protected IAdsService AdsService
		{
			get
			{
				if (_AdsService == null)
				{
					SC.TryResolve(out _AdsService);
				}

				return _AdsService;
			}
		}

		private UserData _userData;
		private UserShopGacha _userShopGacha;
		/// <summary>
		/// Filled by reference in GetShopMatchItemList and only sent along with the result tracking
		/// stats.
		/// </summary>
		private int _shopMatchId; 

		// tile grid
		public List<Transform> TileList;
		/// <summary>
		/// TileList holds one anchor per board index; CreateTileView copies its position and scale,
		/// so it needs at least BOARD_SIZE*BOARD_SIZE entries.
		/// </summary>
		public GameObject TilePrefab;

		public RectTransform BoardContainer;
		public Transform TileViewContainer;

		/// <summary>
		/// The 16 tile views are created once in Init and reused every round. _randomList holds
		/// this round's ten chosen tiles, where entries 2i and 2i+1 carry match item i.
		/// </summary>
		private List<ShopMatchTileView>	_tileViewList = new List<ShopMatchTileView>();
		private List<ShopMatchTileView> _randomList;
		private const int BOARD_SIZE = 4;

		// attempt count
		public Text AttemptCountText;
		public Image InfiniteStepIcon;
		
		/// <summary>
		/// Counts pairs not yet collected; it starts at 5 and reaching 0 ends the round with the
		/// result view.
		/// </summary>
		private int _remainItemCount;
		/// <summary>
		/// Counts every flip, even with infinite steps; it is only sent in the tutorial tracking
		/// stat.
		/// </summary>
		private int _usedSteps;
		private int _remainSteps;
		private bool _infiniteStep;
		private bool _adsWatched;
		/// <summary>
		/// Allows one retry per round: once set, OnGameFinished skips the retry offer and the
		/// result tracking picks the video or gem event.
		/// </summary>
		private bool _retried;

		// item list
		public CanvasGroup MatchItemFrame;
		public LayoutGroup ItemGrid;
		public GameObject ItemViewPrefab;
		
		/// <summary>
		/// Index-aligned with _itemViewList: item i is shown by item view i.
		/// </summary>
		private List<GachaItemInfo> _matchItemList = new List<GachaItemInfo>();
		private List<ShopMatchItemElementView> _itemViewList = new List<ShopMatchItemElementView>();

		// effect
		public CanvasGroup EffectItem1;
		public Image EffectItemIcon1;
		public CanvasGroup EffectItem2;
		public Image EffectItemIcon2;

		/// <summary>
		/// Both flags are sampled once per round in GenerateNewBoard and later used for earning and
		/// for the result display.
		/// </summary>
		private bool _doubleIngredientBuff;
		private bool _doubleShopGachaBonus;

		/// <summary>
		/// Guards the one-time creation of tile, item and result views so that repeated Init calls
		/// only start a new round.
		/// </summary>
		private bool _inited;
		#endregion // Services & Variables
		
		#region RetryView //
		public GameObject RetryContainer;
		public Image RetryBlocker;
		public GameObject RetryContent;

		// video retry
		public Button VideoRetryButton;
		public GameObject VideoRetryBlock;
		public Text VideoRetryRemainTimeText;

		// gem retry
		public Text RetryAttemptCountText;
		public Text GemRetryButtonText;
		#endregion RetryView //

		#region ResultView //
		public GameObject ResultContainer;
		public Image ResultBlocker;
		public GameObject ResultContent;
		public Text ResultTitleText;

		public LayoutGroup ResultGrid;
		public GameObject ResultPrefab;
		/// <summary>
		/// Five views are created in Init; UpdateResultContainer fills them by position, one per
		/// entry of _resultInfoList.
		/// </summary>
		private List<ShopGachaResultView> _resultList = new List<ShopGachaResultView>();

		/// <summary>
		/// One entry per distinct collected item; a repeated match adds its quantity onto the
		/// existing entry.
		/// </summary>
		private List<GachaItemInfo> _resultInfoList = new List<GachaItemInfo>();

		// no item result
		public Text NoItemFoundText;

		// continue
		public GameObject ContinueContainer;
		public Text EnergyText;
		public GameObject CannotContinueContainer;
		public Text CannotContinueText;
		#endregion ResultView //

		#region MatchGuideView //
		public GameObject MatchGuideContainer;
		public Image MatchGuideBlocker;
		public GameObject MatchGuideContent;
		#endregion MatchGuideView //

		#region CheatView //
		// cheat
		public Button CheatAddStepButton;
		public Button CheatRefreshButton;
		#endregion // Cheat //

		#region UI Logic
		// ==================================
		// UI Member Functions
		// ==================================
		public void Init(UserShopGacha userShopGacha)
		{
			if (!_inited)
			{
				// Creates one view per board cell, 4*4 = 16, each placed at its TileList anchor.
				for (int i = 0; i < BOARD_SIZE*BOARD_SIZE; ++i)
				{
					_tileViewList.Add(CreateTileView(i));
				}

				// Five item views, one per pair the board holds.
				for (int i = 0; i < 5; ++i)
				{
					_itemViewList.Add(CreateItemElementView());
				}

				// create result views
				for (int i = 0; i < 5; ++i)
				{
					_resultList.Add(CreateResultView(ResultGrid.transform));
				}

				_userData = UserService.UserData;

				_inited = true;
			}

			// Runs on every call, so every Init starts a fresh round and spends energy through
			// GenerateNewBoard.
			_userShopGacha = userShopGacha;

			GenerateNewBoard();

			// Cheat buttons are visible only in debug builds with cheats enabled in the
			// application details.
			CheatAddStepButton.gameObject.SetActive(Debug.isDebugBuild 
				&& ApplicationDetails.CurrentDetails.EnableCheat);
			CheatRefreshButton.gameObject.SetActive(Debug.isDebugBuild 
				&& ApplicationDetails.CurrentDetails.EnableCheat);

			// update video retry data
			AddDisposable(PropertyWeakSubscription.Subscribe<UserData, int>(_userData, () => _userData.VideoRetryRecoverTime, OnVideoRetryRecoverTimeChanged));
			// Called once directly so the retry button and timer text match the current value
			// before any change is reported.
			OnVideoRetryRecoverTimeChanged();

			RefreshLanguage();
		}
		
		// ==================================
		// Video Retry
		// ==================================

		// update video retry counter
		public void OnVideoRetryRecoverTimeChanged()
		{
			// A recover time of zero means a video retry is available. The activeSelf checks
			// toggle the button and its block only when the state actually changes.
			var canRetry = _userData.VideoRetryRecoverTime == 0;

			// button state change
			if (canRetry && !VideoRetryButton.gameObject.activeSelf)
			{
				// enable video retry button
				VideoRetryButton.gameObject.SetActive(true);
				VideoRetryBlock.SetActive(false);
			}

			if (!canRetry && VideoRetryButton.gameObject.activeSelf)
			{
				// disable vido retry button
				VideoRetryButton.gameObject.SetActive(false);
				VideoRetryBlock.SetActive(true);
			}

			// The remaining-time text is refreshed on every call, whichever branch ran.
			VideoRetryRemainTimeText.text = Converters.UnitTimerText(_userData.VideoRetryRecoverTime, true, 2);
		}

		// ==================================
		// Game Logic
		// ==================================

		// reset view state, begin a new round
		public void GenerateNewBoard()
		{
			EffectItem1.alpha = EffectItem2.alpha = 0;

			// use 1 energy
			UserService.UseShopGachaEnergy(_userShopGacha);

			// Uses the buff returned by GetUserBuff(2). While its remaining time is positive,
			// ingredient rewards are earned doubled for the whole round.
			_doubleIngredientBuff = UserService.GetUserBuff(2).RemainTime > 0;

			_doubleShopGachaBonus = UserService.HasDoubleShopGachaBonus();

			// generate matching step
			UpdateAttemptCount(true);

			// Tiles are reused from the previous round, so each one is reset before new items are
			// assigned.
			foreach (var tileView in _tileViewList)
			{
				tileView.ResetLayout();
			}
			
			// clear result item
			_resultInfoList.Clear();
			// Passing null clears each result view so that no entries from the previous round
			// remain.
			foreach (var result in _resultList)
			{
				result.Init(null, false);
			}

			MatchItemFrame.alpha = 0;

			// In the tutorial, tiles 5 and 6 (row 1, columns 1 and 2 of the 4x4 grid) become the
			// first pair. Eight random tiles come from the other fourteen.
			if (!UserService.IsTutorialFinished("FinishDialog"))
			{
				// tutorial mode
				_randomList = new List<ShopMatchTileView>();
				_randomList.Add(_tileViewList[5]);
				_randomList.Add(_tileViewList[6]);
				
				var randomList = _tileViewList.Where(x => !_randomList.Contains(x)).OrderBy(x => SecureRandom.value).Take(8).ToList();
				foreach (var tileView in randomList)
				{
					_randomList.Add(tileView);	
				}
			}
			else
			{
				// Ordering by a random key shuffles the tiles, and Take(10) keeps ten distinct
				// ones, one per pair slot. The other six get no item here.
				_randomList = _tileViewList.OrderBy(x => SecureRandom.value).Take(10).ToList();				
			}

			// generate item
			_remainItemCount = 5;
			// The loop below reads indexes 0 to 4, so the returned list must hold at least five
			// items.
			_matchItemList = UserService.GetShopMatchItemList(_userShopGacha.ShopGachaId, ref _shopMatchId);

			var debugText = "new board: ";
			foreach (var matchItem in _matchItemList)
			{
				if (matchItem.Ingredient != null)
				{
					debugText += matchItem.Ingredient.IngredientType + " " + matchItem.Ingredient.Rarity.ToString();
				}
				else
				{
					debugText += matchItem.CurrencyType;	
				}

				// The separator is left out after the last item, e.g. "A | B | C".
				if (matchItem != _matchItemList.Last())
				{
					debugText += " | ";
				}
			}
			Debug.Log(debugText);

			// update match item list
			for (int i = 0; i < 5; ++i)
			{
				// For example, i = 2 puts item 2 in item view 2 and on tiles _randomList[4] and
				// _randomList[5].
				_itemViewList[i].Init(_matchItemList[i]);

				// update tile using match item
				_randomList[i*2].UpdateItemInfo(_matchItemList[i]);
				_randomList[i*2+1].UpdateItemInfo(_matchItemList[i]);
			}

			// Hides any retry or result overlay left from the previous round.
			RetryContainer.SetActive(false);
			ResultContainer.SetActive(false);

			StartCoroutine(GenerateBoardAnimation());
		}

		// board animation
		public IEnumerator GenerateBoardAnimation()
		{
			// The blocker is hidden by FlipBackAllAnimation in normal mode, or below in tutorial
			// mode.
			ViewManager.GameOverlayView.ShowUIBlocker();

			// slide in
			BoardContainer.anchoredPosition = new Vector2(700, 0);
			// The board slides from x = 700 to 0 in 0.8 s. SetUpdate(true) lets the tween run
			// regardless of timescale, like the real-time waits.
			BoardContainer.DOAnchorPosX(0, 0.8f, false)
				.SetEase(Ease.InOutBack, 0.9f)
				.SetUpdate(true);
			yield return new WaitForSecondsRealtime(0.6f);

			// The fade starts 0.7 s after this call, so about 1.3 s after the slide began.
			MatchItemFrame.DOFade(1, 0.1f)
				.SetDelay(0.7f);

			// In normal mode the tiles are shown briefly and then flipped back. In tutorial mode
			// they stay as they are and the pattern hint tutorial is checked instead.
			if (UserService.IsTutorialFinished("FinishDialog"))	// normal mode
			{		
				yield return StartCoroutine(FlipBackAllAnimation());
			}
			else	// tutorial mode
			{
				yield return new WaitForSecondsRealtime(0.7f);
				ViewManager.GameOverlayView.HideUIBlocker();

				CheckUpdateTutorial();
			}
		}

		private void CheckUpdateTutorial()
		{
			// Starts the tutorial only if it has neither started nor finished. The same guard is
			// used for the other tutorials in this class.
			if (!UserService.IsTutorialStarted("PatternHintDialog") &&
				!UserService.IsTutorialFinished("PatternHintDialog"))
			{
				UserService.CheckStartTutorial("PatternHintDialog");
			}
		}

		public void PlayFlipBackAllAnimation()
		{
			StartCoroutine(FlipBackAllAnimation());
		}

		public IEnumerator FlipBackAllAnimation()
		{
			// wait 2s and flip back 
			ViewManager.GameOverlayView.ShowUIBlocker();

			// Gives the player 2 s to memorize the board while input is blocked, then flips every
			// tile back.
			yield return new WaitForSecondsRealtime(2f);
			foreach (var tileView in _tileViewList)
			{
				tileView.PlayFlipBackAnimation();
			}

			yield return new WaitForSecondsRealtime(0.2f);
			ViewManager.GameOverlayView.HideUIBlocker();
		}

		public bool HasAttemptCountAndItem()
		{
			// True while the round can go on: at least one step and at least one uncollected pair
			// remain.
			return _remainSteps > 0 && _remainItemCount > 0;
		}

		public void UpdateAttemptCount(bool reset = false)
		{
			// The reset path runs once per round and restores steps from UserService. The other
			// path runs once per flip.
			if (reset)
			{
				_retried = false;
				_adsWatched = false;
				_usedSteps = 0;
				_remainSteps = UserService.GetShopGachaStep(_userShopGacha);
				_infiniteStep = false;

				AttemptCountText.gameObject.SetActive(true);
				// The infinite-step icon stays scaled to zero until EnableInfiniteStep grows it to
				// full size.
				InfiniteStepIcon.transform.localScale = Vector3.zero;
			}
			else
			{
				// check track add step tutorial
				++_usedSteps;

				// With infinite steps only _usedSteps grows, so the remaining count stays frozen.
				if (!_infiniteStep)
				{
					--_remainSteps;
				}

				// Triggers the add-step tutorial once, when two steps are left and pairs remain.
				if (_remainSteps == 2 && _remainItemCount > 0)
				{
					if (!UserService.IsTutorialStarted("AddStepDialog") &&
						!UserService.IsTutorialFinished("AddStepDialog"))
					{
						UserService.CheckStartTutorial("AddStepDialog");
					}
				}
			}

			// <= 4 use red font
			if (_remainSteps <= 4)
			{
				AttemptCountText.text = "<color=#FF0000>" + _remainSteps.ToString() + "</color>";
			}
			else
			{
				AttemptCountText.text = _remainSteps.ToString();
			}
		}

		public void EnableInfiniteStep()
		{
			// Later flips no longer use up steps. The counter text is hidden and the icon pops in
			// instead.
			_infiniteStep = true;

			AttemptCountText.gameObject.SetActive(false);
			InfiniteStepIcon.transform.DOScale(1, 0.2f)
				.SetEase(Ease.OutBack, 1f);
		}

		// game is over
		public void OnGameFinished()
		{	
			// Acts only when pairs remain, because collecting the last pair shows the result from
			// CollectAnimation. The retry offer is skipped once a retry has been used or before
			// the tutorial is finished.
			if (_remainItemCount > 0)
			{
				if (!_retried && UserService.IsTutorialFinished("FinishDialog"))
				{
					StartCoroutine(ShowRetryAnimation());	// try to retry
				}
				else
				{
					StartCoroutine(ShowResultAnimation());
				}
			}
		}

		// unlock new tile
		private ShopMatchTileView _currentTileView;

		/// <summary>
		/// The step is spent before the pair is resolved, so _remainSteps already counts this flip
		/// when the animations check for zero.
		/// </summary>
		public void CheckUnlockItem(ShopMatchTileView tileView)
		{
			// update attempt
			UpdateAttemptCount();

			// The first flip of a pair is only remembered. The second flip is compared against it.
			// A step is spent on every flip, not once per pair. Steps that run out on a first flip
			// flip it back as a miss, which ends the round.
			if (_currentTileView == null)
			{
				_currentTileView = tileView;
				if (_remainSteps == 0)
				{
					StartCoroutine(NoMatchAnimation(tileView));
				}
			}
			else 
			{
				// second unlock
				if (tileView.GachaItemInfo != null &&
					IsMatched(tileView.GachaItemInfo, _currentTileView.GachaItemInfo))
				{
					// match
					var foundResultInfo = _resultInfoList.FirstOrDefault(x => IsMatched(x, tileView.GachaItemInfo));
					// A repeated item is merged into its existing entry, e.g. two pairs of an
					// ingredient worth 3 show as one entry of 6.
					if (foundResultInfo != null) 
					{
						if (foundResultInfo.Ingredient != null)
						{
							foundResultInfo.IngredientQuantity += tileView.GachaItemInfo.IngredientQuantity;
						}

						if (!string.IsNullOrEmpty(foundResultInfo.CurrencyType))
						{
							foundResultInfo.CurrencyAmount += tileView.GachaItemInfo.CurrencyAmount;
						}
					}
					else
					{
						_resultInfoList.Add(tileView.GachaItemInfo);
					}

					// earn ingredient
					if (tileView.GachaItemInfo.Ingredient != null)
					{
						// With the ingredient buff the earned amount is doubled, e.g. 3 becomes 6.
						// The result entry keeps the base quantity and shows the bonus through a
						// flag instead.
						UserService.EarnIngredient(
							tileView.GachaItemInfo.Ingredient.IngredientId, 
							_doubleIngredientBuff? tileView.GachaItemInfo.IngredientQuantity * 2 : tileView.GachaItemInfo.IngredientQuantity);

						// discover ingredient
						UserService.DiscoverIngredient(tileView.GachaItemInfo.Ingredient.IngredientId);
					}
					else
					{
						// Currency rewards are earned at their listed amount.
						UserService.EarnCurrency(
							tileView.GachaItemInfo.CurrencyType,
							tileView.GachaItemInfo.CurrencyAmount);
					}

					StartCoroutine(CollectAnimation(tileView));
				}
				else
				{
					// no match
					StartCoroutine(NoMatchAnimation(tileView));
				}
			}
		}

		private IEnumerator CollectAnimation(ShopMatchTileView tileView)
		{
			// Both effect icons start on the two matched tiles, taking their positions and scales,
			// and then fly to the matching item view.
			ViewManager.GameOverlayView.ShowUIBlocker();

			// prepare effect
			EffectItem1.alpha = 0;
			EffectItem2.alpha = 0;

			EffectItem1.transform.position = _currentTileView.transform.position;
			EffectItem2.transform.position = tileView.transform.position;

			EffectItem1.transform.localScale = _currentTileView.transform.localScale;
			EffectItem2.transform.localScale = tileView.transform.localScale;
			
			yield return new WaitForSecondsRealtime(0.5f);	// match effect

			EffectItem1.alpha = 1;
			EffectItem2.alpha = 1;

			tileView.Hide();
			_currentTileView.Hide();

			// Picks the first item view that is not yet revealed and holds the same item. First
			// requires one to exist.
			var targetItemView = _itemViewList.First(x => !x.Shown && IsMatched(x.GachaItemInfo, tileView.GachaItemInfo));  

			// update effect
			EffectItemIcon2.sprite = EffectItemIcon1.sprite = tileView.ItemIcon.sprite;

			// X moves linearly while Y uses InBack, so the icons travel along a curve rather than
			// a straight line.
			EffectItem1.transform.DOMoveX(targetItemView.transform.position.x, 0.5f)
				.SetEase(Ease.Linear);
			EffectItem2.transform.DOMoveX(targetItemView.transform.position.x, 0.5f)
				.SetEase(Ease.Linear);

			EffectItem1.transform.DOMoveY(targetItemView.transform.position.y, 0.5f)
				.SetEase(Ease.InBack, 0.8f);
			EffectItem2.transform.DOMoveY(targetItemView.transform.position.y, 0.5f)
				.SetEase(Ease.InBack, 0.8f);

			EffectItem1.transform.DOScale(0.7f, 0.5f);
			EffectItem2.transform.DOScale(0.7f, 0.5f);

			yield return new WaitForSecondsRealtime(0.5f);

			EffectItem1.DOFade(0, 0.05f);
			EffectItem2.DOFade(0, 0.05f);
				
			ViewManager.GameOverlayView.HideUIBlocker();
			targetItemView.ShowReward();

			// The pair is cleared only after the animation has ended. The last pair goes straight
			// to the result view; otherwise the round ends here if no steps are left.
			_currentTileView = null;
			--_remainItemCount;

			if (_remainItemCount == 0)
			{
				StartCoroutine(ShowResultAnimation());
			}
			else
			{
				if (_remainSteps == 0)
				{
					OnGameFinished();
				}
			}
		}

		/// <summary>
		/// Flips both tiles back and waits 1.2 s before the next pair can start. When a first flip
		/// used the last step, both arguments are the same tile.
		/// </summary>
		private IEnumerator NoMatchAnimation(ShopMatchTileView tileView)
		{
			ViewManager.GameOverlayView.ShowUIBlocker();

			// play flip back anim 
			_currentTileView.PlayFlipBackAnimation();
			tileView.PlayFlipBackAnimation();

			yield return new WaitForSecondsRealtime(1.2f);
			ViewManager.GameOverlayView.HideUIBlocker();

			_currentTileView = null;

			if (_remainSteps == 0)
			{
				OnGameFinished();
			}
		}

		// helper function
		// compare the match item with result item
		private bool IsMatched(GachaItemInfo firstItem, GachaItemInfo secondItem)
		{
			// Either side null never matches, which covers the tiles that got no item.
			if (firstItem == null || secondItem == null)
			{
				return false;
			}

			// Ingredients match by IngredientId; currencies match by a non-empty CurrencyType. An
			// ingredient against a currency with an empty type gives false.
			if (firstItem.Ingredient != null &&
				secondItem.Ingredient != null &&
				firstItem.Ingredient.IngredientId == secondItem.Ingredient.IngredientId)
			{
				return true;
			}
			
			if (!string.IsNullOrEmpty(firstItem.CurrencyType) &&
				firstItem.CurrencyType == secondItem.CurrencyType)
			{
				return true;
			}

			return false;
		}
		#endregion UI Logic

		// ==================================
		// Detail View
		// ==================================
		public ShopMatchTileView CreateTileView(int index)
		{
			// The new tile takes the position and scale of TileList[index], so the index must be
			// inside that list.
			var gameObject = Instantiate(TilePrefab, TileViewContainer);
			var tileView = gameObject.GetComponent<ShopMatchTileView>();
			gameObject.transform.position = TileList[index].position;
			gameObject.transform.localScale = TileList[index].localScale;

			tileView.Init();

			return tileView;
		}

		public ShopMatchItemElementView CreateItemElementView()
		{
			var gameObject = Instantiate(ItemViewPrefab, ItemGrid.transform);
			var itemView = gameObject.GetComponent<ShopMatchItemElementView>();

			itemView.Init(null);

			return itemView;
		}

		public ShopGachaResultView CreateResultView(Transform parent)
		{
			var gameObject = Instantiate(ResultPrefab, parent);
			var resultView = gameObject.GetComponent<ShopGachaResultView>();
			resultView.Init(null, false);

			return resultView;
		}
		
		// ==================================
		// Retry View
		// ==================================
		// show retry animation
		private IEnumerator ShowRetryAnimation()
		{
			// Same pop-in pattern as the result and guide views: the blocker fades to 60% black,
			// then the content scales from 0.95 past 0.98 with an overshoot and settles at 1.
			const float duration = 0.2f;

			RetryContainer.SetActive(true);
			RetryBlocker.color = new Color(0, 0, 0, 0);
			RetryContent.SetActive(false);

			// The localized format receives the number of steps a retry grants.
			RetryAttemptCountText.text = string.Format(UserService.GetUIText("ShopGachaPanelText4"), _userShopGacha.ShopGacha.RetryStep);
			GemRetryButtonText.text = _userShopGacha.ShopGacha.RetryCurrencyAmount.ToString();

			RetryContent.transform.localScale = Vector3.one * 0.95f;

			RetryBlocker.DOColor(new Color(0, 0, 0, 0.6f), 0.15f);
			yield return new WaitForSecondsRealtime(0.8f);

			RetryContent.gameObject.SetActive(true);
			RetryContent.transform.DOScale(Vector3.one*0.98f, duration)
				.SetEase(Ease.OutBack, 5f)
				.SetUpdate(true);
			yield return new WaitForSecondsRealtime(duration);

			RetryContent.transform.DOScale(Vector3.one, duration/2)
				.SetEase(Ease.OutQuad)
				.SetUpdate(true);
		}

		// ================================== 
		// Result View 
		// ================================== 
		private IEnumerator ShowResultAnimation()
		{
			// With pairs left, every hidden tile is revealed so the player sees where the rest
			// were, with 1.5 s for that; a cleared board waits 1 s.
			if (_remainItemCount > 0)
			{
				foreach (var tileView in _tileViewList)
				{
					if (!tileView.Shown)
					{
						tileView.PlayShowAnimation(null);
					}
				}

				yield return new WaitForSecondsRealtime(1.5f);	// wait for all to faded
			}
			else 
			{
				yield return new WaitForSecondsRealtime(1f);
			}

			const float duration = 0.2f;

			ResultContainer.SetActive(true);
			ResultBlocker.color = new Color(0, 0, 0, 0);
			ResultContent.SetActive(false);

			// The contents are filled while still hidden, so they appear complete when shown.
			UpdateResultContainer();
			ResultContent.transform.localScale = Vector3.one * 0.95f;

			ResultBlocker.DOColor(new Color(0, 0, 0, 0.6f), 0.15f);
			yield return new WaitForSecondsRealtime(0.5f);

			ResultContent.gameObject.SetActive(true);
			ResultContent.transform.DOScale(Vector3.one*0.98f, duration)
				.SetEase(Ease.OutBack, 5f)
				.SetUpdate(true);

			// finish add step tutorial
			if (!UserService.IsTutorialFinished("AddStepDialog"))
			{
				// Reaching the result finishes the add-step tutorial, whether or not it was shown.
				UserService.CheckFinishTutorial("AddStepDialog");
			}

			// start finish shop tutorial
			if (!UserService.IsTutorialStarted("FinishShopDialog") &&
				!UserService.IsTutorialFinished("FinishShopDialog"))
			{
				// track for user retention
				UserService.TrackStats("tutorial_shopgachastepcount", _usedSteps.ToString(), string.Empty, string.Empty);

				UserService.CheckStartTutorial("FinishShopDialog");
			}

			// track shop match result
			if (!_retried)
			{
				UserService.TrackStats("shopgacha_{0}", _resultInfoList.Count(x => x.Ingredient != null).ToString(), _shopMatchId.ToString(), string.Empty);
			}
			else if (_adsWatched)
			{
				UserService.TrackStats("shopgacha_video_{0}", _resultInfoList.Count(x => x.Ingredient != null).ToString(), _shopMatchId.ToString(), string.Empty);
			}
			else // retry by gem
			{
				UserService.TrackStats("shopgacha_gem_{0}", _resultInfoList.Count(x => x.Ingredient != null).ToString(), _shopMatchId.ToString(), string.Empty);
			}

			yield return new WaitForSecondsRealtime(duration);

			ResultContent.transform.DOScale(Vector3.one, duration/2)
				.SetEase(Ease.OutQuad)
				.SetUpdate(true);
			yield return new WaitForSecondsRealtime(duration / 2);
		}

		// helper function
		public void UpdateResultContainer()
		{
			// Fills result views in order; entries beyond the collected items keep the cleared
			// state from GenerateNewBoard.
			var index = 0;
			foreach (var result in _resultInfoList)
			{
				bool doubleBonus = false;
				// Ingredients show the ingredient buff flag and currencies show the shop gacha
				// bonus flag.
				if (result.Ingredient != null)
				{
					doubleBonus = _doubleIngredientBuff;
				}
				else 
				{
					doubleBonus = _doubleShopGachaBonus;
				}
				
				_resultList[index].Init(result, doubleBonus);
				
				++index;
			}

			// With no collected item the grid is hidden and the "nothing found" text is shown
			// instead.
			if (index > 0)
			{
				ResultTitleText.text = UserService.GetUIText("ShopGachaPanelText5");
				ResultGrid.gameObject.SetActive(true);
				NoItemFoundText.gameObject.SetActive(false);		
			}
			else 
			{
				ResultTitleText.text = UserService.GetUIText("ShopGachaPanelText6");
				ResultGrid.gameObject.SetActive(false);
				NoItemFoundText.gameObject.SetActive(true);
			}

			// Shows energy after this round's charge, which GenerateNewBoard already took.
			EnergyText.text = _userShopGacha.Energy.ToString() + "/" + _userShopGacha.MaxEnergy.ToString();
			
			// Being unable to earn ingredients is checked first; only then does zero energy block
			// continuing.
			if (!UserService.CanEarnIngredient())
			{
				ContinueContainer.SetActive(false);
				CannotContinueContainer.SetActive(true);

				CannotContinueText.text = UserService.GetUIText("ShopGachaPanelText10");
			}
			else if (_userShopGacha.Energy == 0)
			{
				ContinueContainer.SetActive(false);
				CannotContinueContainer.SetActive(true);

				CannotContinueText.text = UserService.GetUIText("ShopGachaPanelText11");
			}
			else 
			{
				ContinueContainer.SetActive(true);
				CannotContinueContainer.SetActive(false);
			}
		}

		public void OnVideoRetryButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			// The cheat skips the ad and grants the retry at once.
			if (UserService.CheatSkipVideo)
			{
				HandleAdsWatched();
			}
			else if (AdsService == null ||
				!AdsService.HasAds(ProjectApplicationDetails.CurrentDetails.DefaultAdZoneKey))
			{
				// With no ad service or no ad available, the no-ads panel is shown and no retry is
				// granted.
				ViewManager.NoAdsPanelView.Show(true);
				ViewManager.NoAdsPanelView.Init();
			}
			else if (!_adsWatched)
			{
				// track shop gacha retry
				UserService.TrackStats("shopgacha_addstep_video", 1.ToString(), string.Empty, string.Empty);

				// Set before the ad plays so that further clicks cannot start a second ad. The
				// callback grants the retry whatever value `played` has.
				_adsWatched = true;
				SoundManager.Pause();

				AdsService.PlayAd(ProjectApplicationDetails.CurrentDetails.DefaultAdZoneKey, played =>
				{
					SoundManager.Resume();
					HandleAdsWatched();
				});
			}
		}

		private void HandleAdsWatched()
		{
			// Grants the retry steps and marks the round as retried. Resetting the recover time
			// lets the subscription from Init update the button once that time changes.
			UserService.UpdateAchievementAmount("WatchVideo", 1);

			_retried = true;
			_remainSteps += _userShopGacha.ShopGacha.RetryStep;
			AttemptCountText.text = _remainSteps.ToString();
			RetryContainer.SetActive(false);

			UserService.ResetVideoRetryRecoverTime();
		}

		public void OnGemRetryButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			// Spending and the step grant happen only inside the callback passed to
			// CheckCanSpendCurrency.
			ViewManager.CheckCanSpendCurrency(_userShopGacha.ShopGacha.RetryCurrencyType, _userShopGacha.ShopGacha.RetryCurrencyAmount, () =>
			{
				UserService.SpendCurrency(
					_userShopGacha.ShopGacha.RetryCurrencyType, 
					_userShopGacha.ShopGacha.RetryCurrencyAmount);

				_retried = true;
				_remainSteps += _userShopGacha.ShopGacha.RetryStep;
				AttemptCountText.text = _remainSteps.ToString();
				RetryContainer.SetActive(false);
			});
		}

		public void OnCloseRetryButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			// track shop gacha retry
			UserService.TrackStats("shopgacha_addstep_video", 0.ToString(), string.Empty, string.Empty);

			RetryContainer.gameObject.SetActive(false);

			StartCoroutine(ShowResultAnimation());
		}

		public override void Close()
		{
			base.Close();
			// Closing this panel also closes the shop panel behind it.
			ViewManager.ShopPanelView.Close();

			if (!UserService.IsTutorialStarted("PreChallengeDialog") &&
				!UserService.IsTutorialFinished("PreChallengeDialog"))
			{
				UserService.CheckStartTutorial("PreChallengeDialog");
			}
		}
		
		public void OnConfirmResultButtonClick()
		{
			// The confirm and restart buttons do nothing until the FinishDialog tutorial is
			// finished.
			if (UserService.IsTutorialFinished("FinishDialog"))
			{
				SoundManager.PlayButtonGeneral();
				ViewManager.GameOverlayView.ShowSwitchSceneOverlay(Close, "Kitchen", false);
			}
		}

		public void OnRestartButtonClick()
		{
			if (UserService.IsTutorialFinished("FinishDialog"))
			{
				SoundManager.PlayButtonGeneral();

				ResultContainer.SetActive(false);
				StartCoroutine(RestartAnimation());
			}
		}

		/// <summary>
		/// The board slides out to x = -700. GenerateNewBoard then resets it to +700 and slides it
		/// in, so it leaves on the left and enters from the right.
		/// </summary>
		private IEnumerator RestartAnimation()
		{
			ViewManager.GameOverlayView.ShowUIBlocker();

			MatchItemFrame.DOFade(0, 0.1f);

			yield return new WaitForSecondsRealtime(0.2f);

			// slide out
			BoardContainer.DOAnchorPosX(-700, 0.8f, false)
				.SetEase(Ease.InOutBack, 0.9f)
				.SetUpdate(true);
			yield return new WaitForSecondsRealtime(0.8f);
			// Starts a new round, which spends another unit of energy.
			GenerateNewBoard();
		}

		public void OnShowMatchGuideButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			StartCoroutine(ShowMatchGuide());
		}

		private IEnumerator ShowMatchGuide()
		{
			const float duration = 0.2f;

			MatchGuideContainer.SetActive(true);
			MatchGuideBlocker.color = new Color(0, 0, 0, 0);
			MatchGuideContent.SetActive(false);

			MatchGuideContent.transform.localScale = Vector3.one * 0.95f;

			MatchGuideBlocker.DOColor(new Color(0, 0, 0, 0.6f), 0.15f);
			// The content appears after 0.4 s, a shorter wait than the retry view uses.
			yield return new WaitForSecondsRealtime(0.4f);

			MatchGuideContent.gameObject.SetActive(true);
			MatchGuideContent.transform.DOScale(Vector3.one*0.98f, duration)
				.SetEase(Ease.OutBack, 5f)
				.SetUpdate(true);
			yield return new WaitForSecondsRealtime(duration);

			MatchGuideContent.transform.DOScale(Vector3.one, duration/2)
				.SetEase(Ease.OutQuad)
				.SetUpdate(true);
		}

		public void OnCloseMatchGuideButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			MatchGuideContainer.SetActive(false);

			// The first time the guide closes, all tiles are shown instantly and the 2 s preview
			// and flip-back plays again.
			if (!UserService.IsTutorialStarted("PatternHintArrow") &&
				!UserService.IsTutorialFinished("PatternHintArrow"))
			{
				UserService.CheckFinishTutorial("PatternHintArrow");

				foreach (var tileView in _tileViewList)
				{
					tileView.ShowWithoutAnimation();
				}

				StartCoroutine(FlipBackAllAnimation());
			}
		}

		// ==================================
		// Cheat
		// ==================================
		public void OnCheatAddStepButtonClick()
		{
			UserService.UpdateUsedCheat();

			// Adds one step and writes the count without the red formatting.
			++_remainSteps;
			AttemptCountText.text = _remainSteps.ToString();
		}

		public void OnCheatRefreshButtonClick()
		{
			UserService.UpdateUsedCheat();
			// Restarts without going through the result view; GenerateNewBoard still spends
			// energy.
			StartCoroutine(RestartAnimation());
		}
	}
}
