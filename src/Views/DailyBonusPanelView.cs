/*
 * Builds the element views once, placing each in the spot for its day, then on every Init resets
 * all tiles when the last day has been collected and checks the cooldown straight away. The
 * cooldown handler refreshes the countdown text and, at zero while the panel is showing, collects
 * the next day. It then plays that tile's earn animation, or wraps to day 1 and runs a coroutine
 * that unclaims every tile first. _initOpenPanel passes the first-open flag from the handler to
 * that coroutine, shortening the delays.
 */
using QUARENEX.Business;
using Melsatra;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
	/// <summary>
	/// The daily-bonus calendar. A tile is collected automatically whenever the cooldown reaches
	/// zero while the panel is open.
	/// </summary>
	public class DailyBonusPanelView : BasePanelView
	{
		private UserData _userData;
		private List<DailyBonusElementView> _elementList = new List<DailyBonusElementView>();

		public GameObject ElementPrefab;
		public List<Transform> SpotList;
		public Text DailyBonusRemainTimeText;

		private bool _inited;
		private bool _initOpenPanel;

		public void Init()
		{
			if (!_inited)
			{
				_inited = true;

				_userData = UserService.UserData;
				_elementList = UserService.DailyBonusDict.Values.Select(x => CreateElementView(x)).ToList();
			}

			// When the collected day equals the highest day, for example 7 of 7, the service is
			// reset and every tile is unclaimed without animation.
			if (_userData.DailyBonusLastCollectDay == UserService.DailyBonusDict.Values.Max(x => x.Day))
			{
				UserService.ResetDailyBonus();
				foreach (var element in _elementList)
				{
					element.ResetReward(false);
				}
			}

			AddDisposable(Melsatra.PropertyWeakSubscription.Subscribe<UserData, int>(_userData, () => _userData.DailyBonusCooldownTime, OnDailyBonusCooldownTimeChanged, false));
			// The direct call passes true to mark the first check on opening, which makes the tile
			// animations wait longer.
			OnDailyBonusCooldownTimeChanged(true);

			RefreshLanguage();
		}

		public DailyBonusElementView CreateElementView(DailyBonus dailyBonus)
		{
			// Day 1 goes to SpotList[0], so SpotList needs an entry for every day up to the
			// highest.
			var go = Instantiate(ElementPrefab, SpotList[dailyBonus.Day - 1]);
			go.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			// Gives each tile a small random z tilt between the two bounds.
			go.transform.localEulerAngles = new Vector3(0, 0, SecureRandom.Range(-3, 3));
			var view = go.GetComponent<DailyBonusElementView>();
			view.Init(dailyBonus);

			return view;
		}

		private void OnDailyBonusCooldownTimeChanged(object initOpenPanel)
		{
			DailyBonusRemainTimeText.text = string.Format(UserService.GetUIText("DailyBonusPanelText1"), Converters.UnitTimerText(_userData.DailyBonusCooldownTime, true, 2));

			if (UserService.UserData.DailyBonusCooldownTime == 0 && IsShowing())
			{
				_initOpenPanel = (bool)initOpenPanel;
				// Closes an open reward detail so it does not cover the earn animation.
				if (ViewManager.RewardDetailPanelView.gameObject.activeSelf) ViewManager.RewardDetailPanelView.Close();

				// With last collected day 7 of 7, rewardDay becomes 8, which wraps to day 1 and
				// runs the reset coroutine.
				var	rewardDay = UserService.UserData.DailyBonusLastCollectDay + 1;
				if (rewardDay > UserService.DailyBonusDict.Values.Max(x => x.Day))
				{
					rewardDay = 1;
					UserService.CollectDailyBonus(rewardDay);
					StartCoroutine(ResetRewardAndEarnAnimation());
				}
				else
				{
					UserService.CollectDailyBonus(rewardDay);
					_elementList.First(x => x.DailyBonus.Day == rewardDay).PlayEarnAnimation(_initOpenPanel ? 1f : 0f);
				}
			}
		}

		private IEnumerator ResetRewardAndEarnAnimation()
		{
			ViewManager.GameOverlayView.ShowUIBlocker();

			// First open: tiles unclaim at once and day 1 earns after 0.5 seconds. Otherwise: wait
			// 0.5 seconds, pulse the tiles, wait 1 second, then earn.
			if (!_initOpenPanel)
			{
				yield return new WaitForSecondsRealtime(0.5f);
			}
			foreach (var element in _elementList)
			{
				element.ResetReward(!_initOpenPanel);
			}

			if (_initOpenPanel)
			{
				yield return new WaitForSecondsRealtime(0.5f);
			}
			else
			{
				yield return new WaitForSecondsRealtime(1f);
			}

			_elementList.First(x => x.DailyBonus.Day == 1).PlayEarnAnimation();
		}
	}
}
