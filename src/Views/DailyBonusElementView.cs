/*
 * Shows one daily-bonus tile: Init fills it from the first reward of the bonus's reward group and
 * marks it claimed when its day is not beyond the user's last collected day. The panel calls
 * ResetReward to unclaim tiles for a new cycle and PlayEarnAnimation to glow a tile, mark it
 * claimed and open the earn panel. UI input is blocked while the earn animation plays.
 */
using DG.Tweening;
using QUARENEX.Business;
using Melsatra;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
	public class DailyBonusElementView : BaseElementView
	{
		public DailyBonus DailyBonus;
		private Reward _reward;

		public Button InfoButton;
		public Image Pin;
		public Text DayText;
		public Image RewardIcon;
		public Text RewardText;
		public Image RotateBg;
		public GameObject ClaimedBlock;
		private float _earnAnimationDelay;

		public void Init(DailyBonus dailyBonus)
		{
			DailyBonus = dailyBonus;
			// Pin sprites cycle through four variants: day 5 gives (4 % 4) + 1 = 1 and day 7 gives
			// (6 % 4) + 1 = 3.
			Pin.sprite = ViewManager.UIAtlas.GetSprite("dailybonus_frame_pin" + ((DailyBonus.Day - 1) % 4 + 1));
			DayText.text = string.Format(UserService.GetUIText("DailyBonusElementText1"), DailyBonus.Day);

			_reward = UserService.GetRewardList(DailyBonus.RewardGroup).First();
			switch (_reward.RewardType)
			{
				case "Buff":
					var buff = UserService.GetBuff(_reward.RewardReferenceId);
					RewardIcon.sprite = ViewManager.UIAtlas.GetSprite(buff.BigIcon);
					// Buff rewards show their amount as a duration; every other type shows the
					// plain amount with its currency styling.
					RewardText.text = Converters.UnitTimerText(_reward.RewardAmount, false, 1);
					break;

				default:
					RewardIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + _reward.RewardType.ToLower());
					ViewManager.UpdateCurrencyText(RewardText, _reward.RewardType);
					RewardText.text = _reward.RewardAmount.ToString();
					break;
			}

			// With last collected day 3, day 4 stays clickable while days 1 to 3 lose the info
			// button and show the claimed block.
			InfoButton.enabled = DailyBonus.Day > UserService.UserData.DailyBonusLastCollectDay;
			ClaimedBlock.gameObject.SetActive(!InfoButton.enabled);
			RotateBg.gameObject.SetActive(false);
		}

		public void ResetReward(bool playAnimation)
		{
			if (playAnimation)
			{
				// SetUpdate(true) runs the tween on unscaled time; the tile is unclaimed at the
				// peak of the 1.05 pulse and then shrinks back.
				InfoButton.transform.DOScale(1.05f, 0.25f).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() =>
				{
					InfoButton.enabled = true;
					ClaimedBlock.gameObject.SetActive(false);
					InfoButton.transform.DOScale(1f, 0.25f).SetEase(Ease.Linear).SetUpdate(true);
				});
			}
			else
			{
				InfoButton.enabled = true;
				ClaimedBlock.gameObject.SetActive(false);
			}
		}

		public void PlayEarnAnimation(float earnAnimationDelay = 0)
		{
			_earnAnimationDelay = earnAnimationDelay;
			StartCoroutine(EarnAnimation());
		}

		private IEnumerator EarnAnimation()
		{
			ViewManager.GameOverlayView.ShowUIBlocker();

			// Waits 0.5 seconds plus the extra delay; the panel passes 1 second on the first open,
			// for 1.5 seconds in all.
			yield return new WaitForSecondsRealtime(0.5f + _earnAnimationDelay);

			RotateBg.gameObject.SetActive(true);
			RotateBg.color = new Color(1, 1, 1, 0);
			RotateBg.DOFade(1, 0.5f).SetEase(Ease.OutQuad).SetUpdate(true);
			yield return new WaitForSecondsRealtime(2.5f);

			InfoButton.enabled = false;
			ClaimedBlock.gameObject.SetActive(true);
			RotateBg.gameObject.SetActive(false);

			// Shows the earn panel before Init, then lifts the blocker.
			ViewManager.EarnPanelView.Show(true);
			ViewManager.EarnPanelView.Init(_reward);

			ViewManager.GameOverlayView.HideUIBlocker();
		}

		public void OnInfoButtonClick()
		{
			SoundManager.PlayButtonGeneral();

			ViewManager.RewardDetailPanelView.Show(true);
			ViewManager.RewardDetailPanelView.Init(_reward);
		}
	}
}
