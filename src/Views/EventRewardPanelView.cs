/*
 * Expands each event reward's group into reward rows and writes one localized line per row, all
 * joined into a single text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using QUARENEX.Business;

namespace QUARENEX.Views
{
    /// <summary>
    /// Lists the event rewards just collected, one line per reward of their reward groups.
    /// </summary>
    public class EventRewardPanelView : BasePanelView
    {
        public Text RewardText;

        public void Init(List<EventReward> rewardList)
        {
            // Rewards from all the groups are flattened into one sequence, in the order the list
            // and the groups give.
            var lineList = rewardList.SelectMany(x => UserService.GetRewardList(x.RewardGroup)).Select(x => GetRewardLine(x));
            RewardText.text = string.Join(Environment.NewLine, lineList);
            RefreshLanguage();
        }

        private string GetRewardLine(Reward reward)
        {
            switch (reward.RewardType)
            {
                case "Ingredient":
                case "Customization":
                case "Tool":
                    // These types are named from OtherText by reference id. A Tool reward of 2
                    // reads "2 " followed by GetOtherText("ToolName", id).
                    return reward.RewardAmount + " " + UserService.GetOtherText(reward.RewardType + "Name", reward.RewardReferenceId);
                case "Buff":
                    return ViewManager.GetBuffDescription(reward.RewardReferenceId, reward.RewardAmount);
                default:
                    // Any other type uses the UI text keyed by the type plus "Text", so "Coin"
                    // reads the amount, a space and GetUIText("CoinText").
                    return reward.RewardAmount + " " + UserService.GetUIText(reward.RewardType + "Text");
            }
        }
    }
}
