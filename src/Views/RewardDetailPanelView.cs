/*
 * Fills one reward's detail panel with a name, an icon and an amount taken from a Reward.
 * RewardType selects where the text and the sprite come from, and an unlisted type falls back to
 * keys built from the type name.
 */
using QUARENEX.Business;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class RewardDetailPanelView : BasePanelView
    {
        public Text NameText;
        public Image RewardIcon;
        public Text AmountText;

        /// <summary>
        /// Items are named by their OtherText, a buff by its description, a currency by its UI
        /// text; a buff's amount is its duration.
        /// </summary>
        public void Init(Reward reward)
        {
            var id = reward.RewardReferenceId;
            // Set before the switch so that every type gets the shortened amount; the Buff case
            // later overwrites it.
            AmountText.text = Converters.ShortenNumberText(reward.RewardAmount);
            switch (reward.RewardType)
            {
                case "Ingredient":
                    NameText.text = UserService.GetOtherText("IngredientName", id);
                    // Ingredient and tool icons come from the UIAtlas by the looked-up item's Icon
                    // name, and customization icons through a ViewManager helper.
                    RewardIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetIngredient(id).Icon);
                    break;
                case "Customization":
                    NameText.text = UserService.GetOtherText("CustomizationName", id);
                    RewardIcon.sprite = ViewManager.GetCustomizationSprite(id);
                    break;
                case "Tool":
                    NameText.text = UserService.GetOtherText("ToolName", id);
                    RewardIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetTool(id).Icon);
                    break;
                case "Buff":
                    NameText.text = ViewManager.GetBuffDescription(id, reward.RewardAmount);
                    RewardIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetBuff(id).BigIcon);
                    AmountText.text = Converters.UnitTimerText(reward.RewardAmount, false, 1);
                    break;
                default:
                    // Any type not listed above builds its UI text key and sprite name from the
                    // type itself: RewardType "Coin" reads the key "CoinText" and the sprite
                    // "icon_coin".
                    NameText.text = UserService.GetUIText(reward.RewardType + "Text");
                    RewardIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + reward.RewardType.ToLower());
                    break;
            }
            RefreshLanguage();
        }
    }
}
