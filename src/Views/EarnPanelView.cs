/*
 * Shows a reward popup in one of two layouts: a grid of up to three reward slots for currencies
 * and ingredients, or a single large slot (OtherObject) for a buff, customization or tool. Each
 * public Init overload plays the reward sound, picks a layout, fills slots through the private
 * UpdateReward overloads, hides unused slots and refreshes localized text. The Reward overload of
 * UpdateReward dispatches on RewardType and switches between the two layouts itself, so the last
 * reward it processes decides which layout is visible. Confirming closes this panel and also the
 * daily bonus panel when that one is open.
 */
using QUARENEX.Business;
using QUARENEX.Services;
using Melsatra;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class EarnPanelView : BasePanelView
    {
        /// <summary>
        /// Container for the single-item layout, holding BuffIcon, OtherIcon and OtherText; it is
        /// shown in place of RewardGrid for buffs, customizations and tools.
        /// </summary>
        public GameObject OtherObject;
        public Image BuffIcon;
        public Image OtherIcon;
        public Text OtherText;
        [Space]
        public GameObject RewardGrid;
        /// <summary>
        /// These four lists are parallel and indexed by slot; the Init overloads address slots 0 to
        /// 2, so each list needs at least three entries.
        /// </summary>
        public List<GameObject> RewardObjectList;
        public List<Image> RewardIconList;
        public List<Text> RewardTypeTextList;
        public List<Text> RewardAmountTextList;

        /// <summary>
        /// Shows one currency reward in slot 0 and hides slots 1 and 2; an empty currencyType also
        /// hides slot 0, which leaves the grid with nothing visible.
        /// </summary>
        public void Init(string currencyType, int amount)
        {
            SoundManager.Play("SFX_reward");
            RewardGrid.SetActive(true);
            OtherObject.SetActive(false);
            UpdateReward(0, currencyType, amount);
            RewardObjectList[1].SetActive(false);
            RewardObjectList[2].SetActive(false);
            RefreshLanguage();
        }

        /// <summary>
        /// Works like the currency overload; a null ingredient or a non-positive amount hides slot
        /// 0.
        /// </summary>
        public void Init(Ingredient ingredient, int amount)
        {
            SoundManager.Play("SFX_reward");
            RewardGrid.SetActive(true);
            OtherObject.SetActive(false);
            UpdateReward(0, ingredient, amount);
            RewardObjectList[1].SetActive(false);
            RewardObjectList[2].SetActive(false);
            RefreshLanguage();
        }

        /// <summary>
        /// Uses the single-item layout with OtherIcon rather than BuffIcon; the name is localized
        /// text keyed by the customization id.
        /// </summary>
        public void Init(Customization customization)
        {
            SoundManager.Play("SFX_reward");
            OtherObject.SetActive(true);
            RewardGrid.SetActive(false);
            BuffIcon.gameObject.SetActive(false);
            OtherIcon.gameObject.SetActive(true);
            OtherIcon.sprite = ViewManager.GetCustomizationSprite(customization.CustomizationId);
            OtherText.text = UserService.GetOtherText("CustomizationName", customization.CustomizationId);
            RefreshLanguage();
        }
        /// <summary>
        /// duration is passed only to the buff description lookup and is not shown as an amount.
        /// </summary>
        public void Init(Buff buff, int duration)
        {
            SoundManager.Play("SFX_reward");
            OtherObject.SetActive(true);
            RewardGrid.SetActive(false);
            BuffIcon.gameObject.SetActive(true);
            OtherIcon.gameObject.SetActive(false);
            BuffIcon.sprite = ViewManager.UIAtlas.GetSprite(buff.Icon);
            OtherText.text = ViewManager.GetBuffDescription(buff.BuffId, duration);
            RefreshLanguage();
        }

        /// <summary>
        /// Leaves layout selection to UpdateReward: currency and ingredient types show the grid,
        /// while Buff, Customization and Tool switch to the single-item layout. Slots 1 and 2 are
        /// hidden in either case.
        /// </summary>
        public void Init(Reward reward)
        {
            SoundManager.Play("SFX_reward");
            UpdateReward(0, reward);
            RewardObjectList[1].SetActive(false);
            RewardObjectList[2].SetActive(false);
            RefreshLanguage();
        }

        public void Init(StoreProduct storeProduct)
        {
            SoundManager.Play("SFX_reward");
            var rewardList = UserService.GetRewardList(storeProduct.RewardGroup);
            // A reward group that holds only one Buff or one Customization goes through
            // UpdateReward, which switches to the single-item layout.
            if (rewardList.Count == 1 && rewardList[0].RewardType == "Buff")
            {
                UpdateReward(0, rewardList[0]);
            }
            else if (rewardList.Count == 1 && rewardList[0].RewardType == "Customization")
            {
                UpdateReward(0, rewardList[0]);
            }
            else
            {
                OtherObject.SetActive(false);
                RewardGrid.SetActive(true);
                // Fills at most three grid slots: rewards past the third are not shown, and slots
                // past the end of the list are hidden. For example, a two-reward group fills slots
                // 0 and 1 and hides slot 2.
                for (int i = 0; i < 3; i++)
                {
                    if (i >= rewardList.Count)
                    {
                        RewardObjectList[i].SetActive(false);
                    }
                    else
                    {
                        UpdateReward(i, rewardList[i]);
                    }
                }
            }
            RefreshLanguage();
        }

        /// <summary>
        /// The label key is the currency type plus "sText" when amount is over 1, otherwise plus
        /// "Text", so "Coin" with 5 looks up "CoinsText" and with 1 looks up "CoinText". The icon
        /// sprite name is "icon_" plus the lowercased type, e.g. "MagicPowder" gives
        /// "icon_magicpowder".
        /// </summary>
        private void UpdateReward(int index, string currencyType, int amount)
        {
            if (currencyType != string.Empty)
            {
                RewardObjectList[index].SetActive(true);
                Debug.Log("earn panel: " + amount + " " + currencyType + "sText");
                if (amount > 1)
                {
                    RewardTypeTextList[index].text = UserService.GetUIText(currencyType + "sText");
                }
                else
                {
                    RewardTypeTextList[index].text = UserService.GetUIText(currencyType + "Text");
                }
                RewardIconList[index].sprite = ViewManager.UIAtlas.GetSprite("icon_" + currencyType.ToLower());
                RewardAmountTextList[index].text = Converters.ShortenNumberText(amount);
            }
            else
            {
                RewardObjectList[index].SetActive(false);
            }
        }

        private void UpdateReward(int index, Ingredient ingredient, int amount)
        {
            if (ingredient != null && amount > 0)
            {
                RewardObjectList[index].SetActive(true);
                // The label key is IngredientType plus "Text", and the icon comes from the
                // ingredient's own Icon field.
                RewardTypeTextList[index].text = UserService.GetUIText(ingredient.IngredientType + "Text");
                RewardIconList[index].sprite = ViewManager.UIAtlas.GetSprite(ingredient.Icon);
                RewardAmountTextList[index].text = Converters.ShortenNumberText(amount);
            }
            else
            {
                RewardObjectList[index].SetActive(false);
            }
        }

        /// <summary>
        /// A null reward hides the slot. Otherwise the slot is activated and RewardType picks the
        /// branch: currency and ingredient types fill this grid slot, while Buff, Customization and
        /// Tool fill the shared single-item layout and ignore index. A RewardType not listed leaves
        /// the slot active with whatever content it had before.
        /// </summary>
        private void UpdateReward(int index, Reward reward)
        {
            if (reward != null)
            {
                RewardObjectList[index].SetActive(true);
                switch (reward.RewardType)
                {
                    case "Coin":
                    case "Gem":
                    case "Cash":
                    case "MagicPowder":
                        OtherObject.SetActive(false);
                        RewardGrid.SetActive(true);
                        // RewardType doubles as the currency type here, so the currency overload
                        // builds both the label key and the icon name from it.
                        UpdateReward(index, reward.RewardType, reward.RewardAmount);
                        break;
                    case "Ingredient":
                        OtherObject.SetActive(false);
                        RewardGrid.SetActive(true);
                        // RewardReferenceId holds the ingredient id here; in the Buff,
                        // Customization and Tool branches it holds the id of that item.
                        var ingredient = UserService.GetIngredient(reward.RewardReferenceId);
                        UpdateReward(index, ingredient, reward.RewardAmount);
                        break;
                    case "Buff":
                        OtherObject.SetActive(true);
                        RewardGrid.SetActive(false);
                        BuffIcon.gameObject.SetActive(true);
                        OtherIcon.gameObject.SetActive(false);
                        var buff = UserService.GetBuff(reward.RewardReferenceId);
                        BuffIcon.sprite = ViewManager.UIAtlas.GetSprite(buff.Icon);
                        // For buff rewards, RewardAmount is passed as the duration argument of the
                        // description lookup.
                        OtherText.text = ViewManager.GetBuffDescription(reward.RewardReferenceId, reward.RewardAmount);
                        break;
                    case "Customization":
                        OtherObject.SetActive(true);
                        RewardGrid.SetActive(false);
                        BuffIcon.gameObject.SetActive(false);
                        OtherIcon.gameObject.SetActive(true);
                        var customization = UserService.GetCustomization(reward.RewardReferenceId);
                        OtherIcon.sprite = ViewManager.GetCustomizationSprite(customization.CustomizationId);
                        OtherText.text = UserService.GetOtherText("CustomizationName", customization.CustomizationId);
                        break;
                    case "Tool":
                        OtherObject.SetActive(true);
                        RewardGrid.SetActive(false);
                        BuffIcon.gameObject.SetActive(false);
                        OtherIcon.gameObject.SetActive(true);
                        var tool = UserService.GetTool(reward.RewardReferenceId);
                        OtherIcon.sprite = ViewManager.UIAtlas.GetSprite(tool.Icon);
                        OtherText.text = UserService.GetOtherText("ToolName", tool.ToolId);
                        break;
                }
            }
            else
            {
                RewardObjectList[index].SetActive(false);
            }
        }

        /// <summary>
        /// A reward shown on top of the daily bonus panel dismisses both panels with one tap; the
        /// activeSelf check skips this step when that panel is not open.
        /// </summary>
        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
            if (ViewManager.DailyBonusPanelView.gameObject.activeSelf)
            {
                ViewManager.DailyBonusPanelView.Close();
            }
        }
    }
}
