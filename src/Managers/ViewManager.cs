/*
 * Holds scene references to the world and UI views, and coordinates startup, popup choice, shared
 * display helpers and Android back-button handling for them. Init calls MapView.Init and then
 * InitHUD, and InitHUD caches the user data that Init's popup choice reads, so that order matters.
 * Panels register through AddToDisplayPanelList and RemoveFromDisplayPanelList, and
 * OnBackButtonClick treats the last registered entry as the topmost panel. The helper methods pick
 * sprites from the three atlases, color texts by rarity or currency, and fill placeholder tokens
 * in localized descriptions fetched from UserService, which is resolved on first use. The support
 * mail and the external links are opened through Application.OpenURL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;

using QUARENEX.Business;
using QUARENEX.Services;
using QUARENEX.Views;

namespace QUARENEX.Managers
{
    /// <summary>
    /// A MonoBehaviour whose public view fields are serialized references. Only LoadingScreenView
    /// and CreatePlayerPanelView are null-checked, and only inside OnBackButtonClick, so any other
    /// missing reference fails at first use.
    /// </summary>
    public class ViewManager : MonoBehaviour
    {
        #region Variables

        /// <summary>
        /// Cached copy of UserService.UserData, assigned only by InitHUD. Init reads
        /// ShowDinerLevelUp and HasDailyBonus from it, so those reads fail if InitHUD has not run
        /// first.
        /// </summary>
        private UserData _userData;
        /// <summary>
        /// Backing field for the UserService property. It stays null until the first property
        /// access, so read it through the property.
        /// </summary>
        private UserService _UserService;

        #endregion

        #region Serialized Fields

        /// <summary>
        /// UIAtlas serves stars, rarity and player-wear icons. DecorationAtlas serves decoration
        /// and kitchen-background icons. RecipeAtlas serves recipe images with a fallback sprite.
        /// See GetCustomizationSprite, UpdateStarList and GetRecipeSprite.
        /// </summary>
        [Header("Atlas")]
        public Atlas UIAtlas;
        public Atlas DecorationAtlas;
        public Atlas RecipeAtlas;

        [Header("World Views")]
        public MapView MapView;
        /// <summary>
        /// AnimatedBackgroundView is driven only through ShowAnimatedBackground and
        /// HideAnimatedBackground, which the store product panel hooks use to pick a color and a
        /// depth.
        /// </summary>
        [Header("UI Views")]
        public AnimatedBackgroundView AnimatedBackgroundView;

        // Common Views
        public HUDView HUDView;

        // Kitchen Views
        public PlayerSkillPanelView PlayerSkillPanelView;
        /// <summary>
        /// The active state of PlayerSkillPanelView, ToolPanelView and BoosterPanelView makes
        /// OnStoreProductPanelClosed restore the purple background at depth 0.
        /// </summary>
        public ToolPanelView ToolPanelView;
        public BoosterPanelView BoosterPanelView;
        public RecipeIndexPanelView RecipeIndexPanelView;
        public RecipePanelView RecipePanelView;
        public IngredientPanelView IngredientPanelView;
        public AchievementPanelView AchievementPanelView;
        /// <summary>
        /// If ShopPanelView, ShopGachaPanelView or ShopMatchPanelView is active,
        /// OnStoreProductPanelClosed does not restart the kitchen music.
        /// </summary>
        public ShopPanelView ShopPanelView;
        public ShopGachaPanelView ShopGachaPanelView;
        public ShopMatchPanelView ShopMatchPanelView;
        public DecorationPanelView DecorationPanelView;
        public PlayerCustomizationPanelView PlayerCustomizationPanelView;
        public OptionPanelView OptionPanelView;
        public SettingPanelView SettingPanelView;
        public ServerMailPanelView ServerMailPanelView;
        public StoreProductPanelView StoreProductPanelView;

        public RecipeProgressPanelView RecipeProgressPanelView;
        public GachaRecipePanelView GachaRecipePanelView;

        public SelectToolPanelView SelectToolPanelView;
        public TriggerEventPanelView TriggerEventPanelView;
        public TriggerEventResultPanelView TriggerEventResultPanelView;

        public EventPanelView EventPanelView;
        public EventRecipePanelView EventRecipePanelView;
        public EventRewardPanelView EventRewardPanelView;

        public GachaRecipeResultPanelView GachaRecipeResultPanelView;

        public ChefChallengePanelView ChefChallengePanelView;
        /// <summary>
        /// ChefChallengeBubbleView is matched against the panel list in OnBackButtonClick, where a
        /// back press triggers its continue button.
        /// </summary>
        public ChefChallengeBubbleView ChefChallengeBubbleView;

        public ShopSlotPanelView ShopSlotPanelView;

        public BuyCustomizationPanelView BuyCustomizationPanelView;
        public BuyBoosterPanelView BuyBoosterPanelView;
        public BuyToolPanelView BuyToolPanelView;

        /// <summary>
        /// CheckCanSpendCurrency opens NotEnoughGemPanelView and passes it the requested amount
        /// when a Gem check fails.
        /// </summary>
        public NotEnoughGemPanelView NotEnoughGemPanelView;
        public EarnPanelView EarnPanelView;

        public DinerLevelMaxPanelView DinerLevelMaxPanelView;
        public IngredientFullPanelView IngredientFullPanelView;
        public DinerLevelUpPanelView DinerLevelUpPanelView;

        public RecipeDetailPanelView RecipeDetailPanelView;
        public ChefChallengeRecipeDetailPanelView ChefChallengeRecipeDetailPanelView;

        public FBInviteRewardPanelView FBInviteRewardPanelView;
        public FBConnectPanelView FBConnectPanelView;
        public FBSavePanelView FBSavePanelView;
        public FBRestorePanelView FBRestorePanelView;

        public AlertPanelView AlertPanelView;
        public YesNoAlertPanelView YesNoAlertPanelView;
        public InfoPanelView InfoPanelView;

        public ProfilePanelView ProfilePanelView;

        public StarterPackPanelView StarterPackPanelView;
        public EventPackPanelView EventPackPanelView;
        public RewardDetailPanelView RewardDetailPanelView;
        public NoAdsPanelView NoAdsPanelView;

        public FoodQuizPanelView FoodQuizPanelView;
        public FoodQuizResultPanelView FoodQuizResultPanelView;

        public ChefChallengeTransitionOverlayView ChefChallengeTransitionOverlayView;

        public WhatsNewPanelView WhatsNewPanelView;

        public MoreGamePanelView MoreGamePanelView;

        public DailyBonusPanelView DailyBonusPanelView;

        /// <summary>
        /// QuitGamePanelView is the fallback of OnBackButtonClick. Most states with nothing else to
        /// close show it through Init then Show(true), and a back press while it is active closes
        /// it.
        /// </summary>
        public QuitGamePanelView QuitGamePanelView;

        public CreatePlayerPanelView CreatePlayerPanelView;

        public PetIntroPanelView PetIntroPanelView;

        public NpcIntroPanelView NpcIntroPanelView;

        public RateUsPanelView RateUsPanelView;

        public LoadingTextView LoadingTextView;
        /// <summary>
        /// While LoadingScreenView reports IsShowing, OnBackButtonClick ignores the back button
        /// entirely.
        /// </summary>
        public LoadingScreenView LoadingScreenView;

        public CloudActionPanelView CloudActionPanelView;
        /// <summary>
        /// While GameOverlayView's TransitionOverlay is active, the back button shows the quit
        /// prompt instead of closing any panel.
        /// </summary>
        public GameOverlayView GameOverlayView;

        public PassIAPPanelView PassIAPPanelView;

        /// <summary>
        /// When a tutorial is active, OnBackButtonClick searches TutorialListView for a child
        /// TutorialView so that back can advance its NPC bubble.
        /// </summary>
        [Header("Tutorial")]
        public TutorialListView TutorialListView;

        //This is a container to manage the list of BasePanelView, the one has most recently opened has placed on the most right.
        //For BasePanelView that has VirtualCurrencyContainer, it should call AddToDisplayPanelList when shown, or RemoveFromDisplayPanelList when closed.
        //For Panel that do not have VirtualCurrencyContainer, it does NOT return anything. The closing result will base on the recnetly opened panel has VirtualCurrencyContainer  <---
        private List<BasePanelView> _DisplayPanelList;

        #endregion

        #region Properties

        /// <summary>
        /// Resolves UserService through SC.Resolve on first access and returns the cached instance
        /// afterwards. If the resolve returns null, the next access tries again.
        /// </summary>
        public UserService UserService
        {
            get
            {
                if (_UserService == null)
                {
                    _UserService = SC.Resolve<UserService>();
                }
                return _UserService;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Activates the loading screen object before calling its Init. Init later starts its close
        /// animation with PlayCloseAnimation.
        /// </summary>
        public void InitLoadingScreen()
        {
            LoadingScreenView.gameObject.SetActive(true);
            LoadingScreenView.Init();
        }

        /// <summary>
        /// Only activates the HUD, overlay and tutorial list objects. Their Init calls happen
        /// separately, in InitHUD.
        /// </summary>
        public void ShowSpawnPoolParentViews()
        {
            HUDView.gameObject.SetActive(true);

            GameOverlayView.gameObject.SetActive(true);

            TutorialListView.gameObject.SetActive(true);
        }

        /// <summary>
        /// previousVersion must hold at least two elements, because indexes 0 and 1 are read
        /// unconditionally.
        /// </summary>
        public void Init(string previousVersionString, IList<int> previousVersion)
        {
            // ambiguous logic: Only clicked RateButton before 1.8.0 will consider as high rating user
            if (previousVersion[0] <= 1 && previousVersion[1] <= 8)
            {
                // The two parts are compared separately: [1, 7] and [0, 9] pass, while [1, 9] and
                // [2, 0] do not. This call runs before the rate-us check below, which reads
                // UserStats.HighRatingButtonClicked.
                UserService.UpdateHighRatingButtonClicked();
            }

            // enable rateUs panel after update
            if (previousVersionString != ProjectApplicationDetails.CurrentDetails.ApplicationVersion && !UserService.UserStats.HighRatingButtonClicked)
            {
                // Any inequality between the two version strings counts, so a downgrade triggers
                // this as well as an upgrade.
                Debug.Log("enable RateUsPanel");
                UserService.UpdateShowRateUsPanel(true);
            }
            
            MapView.Init();
            // InitHUD must run before the popup block below, because it assigns _userData, which
            // that block reads.
            InitHUD();
            // The loading screen starts its close animation before any popup is shown.
            LoadingScreenView.PlayCloseAnimation();

            // Popup notification
            if (_userData.ShowDinerLevelUp)
            {
                // Only one branch of this chain runs. A diner level-up suppresses the chef
                // challenge, What's New and daily bonus popups for this call, and a completable
                // chef challenge suppresses What's New and the daily bonus.
                DinerLevelUpPanelView.Show(true);
                DinerLevelUpPanelView.Init();
            }
            else if (UserService.CanCompleteChefChallenge())
            {
                ChefChallengePanelView.Show(true);
                ChefChallengePanelView.Init(null);
            }
            else if(!UserService.HasTutorialActivated())
            {
                // What's New, and the daily bonus after it, appear only when no tutorial is
                // active. The daily bonus additionally needs HasDailyBonus.
                WhatsNewPanelView.Show(false);
                WhatsNewPanelView.Init();
                if (_userData.HasDailyBonus)
                {
                    DailyBonusPanelView.Show(true);
                    DailyBonusPanelView.Init();
                }
            }
            
            // Records the current application version string in PlayerPrefs, after the comparison
            // above has already used the previous one.
            PlayerPrefs.SetString("quarenex_app_version", ProjectApplicationDetails.CurrentDetails.ApplicationVersion);
            // Pushes the current language into the HUD, option, setting and overlay views once
            // setup has finished.
            RefreshLanguage();
        }

        /// <summary>
        /// Sets _userData from UserService before initialising the HUD, overlay and tutorials. A
        /// player whose Name is null or empty is sent to the create-player panel.
        /// </summary>
        public void InitHUD()
        {
            _userData = UserService.UserData;

            HUDView.Init();

            GameOverlayView.Init();

            TutorialListView.Init();

            if (string.IsNullOrEmpty(_userData.Name))
            {
                CreatePlayerPanelView.Show(true);
                CreatePlayerPanelView.Init();
            }
        }

        public bool IsKitchenMap()
        {
            // Uses activeSelf, so the result reflects the container's own flag even when one of
            // its parents is inactive.
            return MapView.KitchenContainer.activeSelf;
        }

        public void ResumeMapMusic()
        {
            // Restarts the kitchen background track through the HUD's SoundManager.
            // OnStoreProductPanelClosed calls this only when neither the edit menu nor any shop
            // panel is active.
            HUDView.SoundManager.PlayMusic("BG_kitchen");
        }

        public void ShowAnimatedBackground(string colorCode, int depth)
        {
            // depth is passed straight through. The store hooks below use 0, 2 and 3.
            AnimatedBackgroundView.ShowAnimatedBackground(colorCode, depth);
        }

        public void HideAnimatedBackground()
        {
            AnimatedBackgroundView.HideAnimatedBackground();
        }

        public void OnStoreProductPanelShown()
        {
            // Prepares the screen for the store product panel. Unless the HUD is in Edit or
            // Upgrade, it calls ToggleMenu with Kitchen. It then closes any open achievement,
            // profile, recipe index, recipe, ingredient, option or setting panel, and shows a blue
            // background at depth 3.
            if(HUDView.CurrentMenuType != "Edit" && HUDView.CurrentMenuType != "Upgrade")
            {
                HUDView.ToggleMenu("Kitchen", false);
            }

            if(AchievementPanelView.gameObject.activeSelf)
            {
                AchievementPanelView.Close();
            }
            if(ProfilePanelView.gameObject.activeSelf)
            {
                ProfilePanelView.Close();
            }
            if(RecipeIndexPanelView.gameObject.activeSelf)
            {
                RecipeIndexPanelView.Close();
            }
            if(RecipePanelView.gameObject.activeSelf)
            {
                RecipePanelView.Close();
            }
            if(IngredientPanelView.gameObject.activeSelf)
            {
                IngredientPanelView.Close();
            }
            if(OptionPanelView.gameObject.activeSelf)
            {
                OptionPanelView.Close();
            }
            if(SettingPanelView.gameObject.activeSelf)
            {
                SettingPanelView.Close();
            }

            ShowAnimatedBackground("Blue", 3);
        }

        public void OnStoreProductPanelClosed()
        {
            // Restores the background for whatever is still open underneath: purple at depth 0 for
            // the skill, tool or booster panels, blue at depth 2 for decoration, and otherwise
            // hides it.
            if(PlayerSkillPanelView.gameObject.activeSelf || ToolPanelView.gameObject.activeSelf || BoosterPanelView.gameObject.activeSelf)
            {
                ShowAnimatedBackground("Purple", 0);
            }
            else if(DecorationPanelView.gameObject.activeSelf)
            {
                ShowAnimatedBackground("Blue", 2);
            }
            else
            {
                HideAnimatedBackground();
                // Kitchen music resumes only outside the Edit menu and when none of the three shop
                // panels is active.
                if(HUDView.CurrentMenuType != "Edit" && !ShopPanelView.gameObject.activeSelf && !ShopGachaPanelView.gameObject.activeSelf && !ShopMatchPanelView.gameObject.activeSelf)
                {
                    ResumeMapMusic();
                }
            }
        }

        public Sprite GetCustomizationSprite(int customizationId)
        {
            // Picks the atlas by CustomizationType. KitchenBackground uses DecorationAtlas with an
            // icon_ prefix, so Icon "x" becomes "icon_x". PlayerHat, PlayerHead and PlayerBody use
            // UIAtlas. Any other type uses DecorationAtlas with the raw Icon name.
            Customization customization = UserService.GetCustomization(customizationId);
            switch(customization.CustomizationType)
            {
                case("KitchenBackground"):
                    return DecorationAtlas.GetSprite("icon_" + customization.Icon);
                case("PlayerHat"):
                case("PlayerHead"):
                case("PlayerBody"):
                    return UIAtlas.GetSprite(customization.Icon);
                default:
                    return DecorationAtlas.GetSprite(customization.Icon);
            }
        }

        public Sprite GetRecipeSprite(string recipeIcon)
        {
            // Falls back to the recipe_dummy sprite when the atlas returns null, so callers get a
            // placeholder rather than null unless recipe_dummy is itself absent.
            Sprite recipeSprite = RecipeAtlas.GetSprite(recipeIcon);
            return recipeSprite != null ? recipeSprite : RecipeAtlas.GetSprite("recipe_dummy");
        }
        public void UpdateRecipeIconPosition(Image recipeIcon, Image recipeMaskOutline = null)
        {
            // Moves the icon to y = 70 minus the sprite's pixel pivot y, and moves the optional
            // outline by the negated amount. For example, a pivot y of 50 puts the icon at y 20
            // and the outline at y -20. x is reset to 0 for both, and the icon must already have a
            // sprite.
            RectTransform recipeIconTransform = recipeIcon.GetComponent<RectTransform>();
            recipeIconTransform.anchoredPosition = new Vector2(0, 70 - recipeIcon.sprite.pivot.y);
            if(recipeMaskOutline != null)
            {
                RectTransform recipeMaskOutlineTransform = recipeMaskOutline.GetComponent<RectTransform>();
                recipeMaskOutlineTransform.anchoredPosition = new Vector2(0, recipeIcon.sprite.pivot.y - 70);
            }
        }

        public void UpdateStarList(int value, List<Image> starList, bool isAchievement = false)
        {
            // Fills five images from starList, which needs at least five entries. Star i is filled
            // when value >= i, so a value of 3 fills stars 1 to 3 and empties 4 and 5. Values <= 0
            // empty all stars, values >= 5 fill all, and isAchievement only switches to the
            // achievement sprite pair.
            if(isAchievement)
            {
                for(int i = 1; i <= 5; i++)
                {
                    starList[i-1].sprite = UIAtlas.GetSprite(value >= i ? "achievement_icon_star" : "achievement_icon_star_empty");
                }
            }
            else
            {
                for(int i = 1; i <= 5; i++)
                {
                    starList[i-1].sprite = UIAtlas.GetSprite(value >= i ? "icon_star" : "icon_star_empty");
                }
            }
        }

        public void UpdateRarityText(Text text, int rarity)
        {
            // Rarities 1, 2 and 3 map to the Common, Rare and Epic colors. Any other value keeps
            // the existing color but still sets the localized Rarity text for that number.
            switch(rarity)
            {
                case 1:
                    text.color = TextColor.Common;
                    break;
                case 2:
                    text.color = TextColor.Rare;
                    break;
                case 3:
                    text.color = TextColor.Epic;
                    break;
            }
            text.text = UserService.GetOtherText("Rarity", rarity);
        }

        public void UpdateRarityColor(Text text, int recipeRarity)
        {
            // Uses the same color mapping as UpdateRarityText without changing the text content.
            switch(recipeRarity)
            {
                case 1:
                    text.color = TextColor.Common;
                    break;
                case 2:
                    text.color = TextColor.Rare;
                    break;
                case 3:
                    text.color = TextColor.Epic;
                    break;
            }
        }

        public void UpdateCurrencyText(Text text, string currencyType)
        {
            // Only Coin, Gem, Cash and MagicPowder change the color. Any other type keeps the
            // current color.
            switch(currencyType)
            {
                case("Coin"):
                    text.color = TextColor.Coin;
                    break;
                case("Gem"):
                    text.color = TextColor.Gem;
                    break;
                case("Cash"):
                    text.color = TextColor.Cash;
                    break;
                case("MagicPowder"):
                    text.color = TextColor.MagicPowder;
                    break;
            }
        }

        public void UpdateBuyCurrencyText(Text text, string currencyType)
        {
            // Buy variant of UpdateCurrencyText with its own color set. It has no MagicPowder
            // case, so that type keeps the current color.
            switch(currencyType)
            {
                case("Coin"):
                    text.color = TextColor.CoinBuy;
                    break;
                case("Gem"):
                    text.color = TextColor.GemBuy;
                    break;
                case("Cash"):
                    text.color = TextColor.CashBuy;
                    break;
            }
        }

        public string GetPlayerSkillDescription(UserPlayerSkill userPlayerSkill, bool showNext = false)
        {
            // Uses the current level's Amount unless the skill has no current level or showNext is
            // set. In those cases it uses NextPlayerSkillLevel, which must then be non-null.
            // [AMOUNT] gets Amount as is and [PERCENTAGE] gets Amount*100, so 0.25 gives 0.25 and
            // 25.
            string description = UserService.GetOtherText("PlayerSkillDescription", userPlayerSkill.PlayerSkillId);
            if(userPlayerSkill.CurrentPlayerSkillLevel != null && !showNext)
            {
                description = description.Replace("[AMOUNT]", userPlayerSkill.CurrentPlayerSkillLevel.Amount.ToString());
                description = description.Replace("[PERCENTAGE]", (userPlayerSkill.CurrentPlayerSkillLevel.Amount*100f).ToString());
            }
            else
            {
                description = description.Replace("[AMOUNT]", userPlayerSkill.NextPlayerSkillLevel.Amount.ToString());
                description = description.Replace("[PERCENTAGE]", (userPlayerSkill.NextPlayerSkillLevel.Amount*100f).ToString());
            }
            return description;
        }

        public string GetCustomizationDescription(UserCustomization userCustomization)
        {
            // Uses the same token scheme as GetPlayerSkillDescription, with the customization's
            // BonusAmount as the value.
            string description = UserService.GetOtherText("CustomizationDescription", userCustomization.CustomizationId);
            description = description.Replace("[AMOUNT]", userCustomization.Customization.BonusAmount.ToString());
            description = description.Replace("[PERCENTAGE]", (userCustomization.Customization.BonusAmount*100f).ToString());
            return description;
        }

        public string GetBoosterDescription(Booster booster)
        {
            // Only the first reward of the booster's reward group is used, and First throws if
            // that list is empty. RewardAmount is treated as seconds with integer division, so
            // 90000 gives [HOUR] 25 and [DAY] 1. [AMOUNT] keeps the raw number, and [TIME] comes
            // from Converters.UnitTimerText.
            Reward reward = UserService.GetRewardList(booster.RewardGroup).First();
            string description = UserService.GetOtherText("BoosterDescription", booster.BoosterId);
            int hour = reward.RewardAmount/3600;
            int day = reward.RewardAmount/86400;
            description = description.Replace("[HOUR]", hour.ToString());
            description = description.Replace("[DAY]", day.ToString());
            description = description.Replace("[AMOUNT]", reward.RewardAmount.ToString());
            description = description.Replace("[TIME]", Converters.UnitTimerText(reward.RewardAmount, true, 2));
            return description;
        }

        public string GetBuffDescription(int buffId, int buffDuration)
        {
            // buffDuration is in seconds and each unit is truncated on its own. For example, 5400
            // gives [HOUR] 1, [DAY] 0 and [MINUTE] 90, not a combined breakdown.
            string description = UserService.GetOtherText("BuffDescription", buffId);
            int hour = buffDuration/3600;
            int day = buffDuration/86400;
            description = description.Replace("[HOUR]", hour.ToString());
            description = description.Replace("[DAY]", day.ToString());
            description = description.Replace("[MINUTE]", (buffDuration/60).ToString());
            description = description.Replace("[TIME]", Converters.UnitTimerText(buffDuration, true, 2));
            return description;
        }

        public void CheckCanSpendCurrency(string currencyType, int currencyAmount, Action successCallback)
        {
            // successCallback runs only when UserService allows the spend, and this method spends
            // nothing itself. A failed Gem check opens NotEnoughGemPanelView with the requested
            // amount. A failed check for any other currency does nothing.
            if(UserService.CanSpendCurrency(currencyType, currencyAmount))
            {
                successCallback.Invoke();
            }
            else if(currencyType == "Gem")
            {
                NotEnoughGemPanelView.Show(true);
                NotEnoughGemPanelView.Init(currencyAmount);
            }
        }

        public string GetTweenerText(Text textField, string originalText)
        {
            // Rewraps originalText into fixed lines that match how textField wraps it. Doubled
            // line breaks become paragraph breaks, and single ones are dropped without a space, so
            // "A\r\nB\r\n\r\nC" becomes "AB", a newline, then "C". The doubled forms must be
            // replaced before the single ones, or the paragraph breaks would be lost.
            string returnString = originalText.Replace("\r\n\r\n", "[NEW_LINE]");
            returnString = returnString.Replace("\r\n", string.Empty);
            returnString = returnString.Replace("\r\r", "[NEW_LINE]");
            returnString = returnString.Replace("\r", string.Empty);
            returnString = returnString.Replace("\n\n", "[NEW_LINE]");
            returnString = returnString.Replace("\n", string.Empty);
            returnString = returnString.Replace("[NEW_LINE]", Environment.NewLine);
            
            textField.text = returnString;
            // Forces a layout pass so that cachedTextGenerator holds the line starts for the text
            // just assigned, rather than for the previous text.
            Canvas.ForceUpdateCanvases();
            
            returnString = string.Empty;
            List<string> lines = new List<string>();
            
            // Each line runs from its start index to the next line's start, or to the end of the
            // text for the last line. Trailing spaces left by wrapping are trimmed, and lines are
            // joined with Environment.NewLine.
            for(int i = 0; i < textField.cachedTextGenerator.lines.Count; i++)
            {
                int startIndex = textField.cachedTextGenerator.lines[i].startCharIdx;
                int endIndex = i == textField.cachedTextGenerator.lines.Count - 1 ? textField.text.Length : textField.cachedTextGenerator.lines[i + 1].startCharIdx;
                int length = endIndex - startIndex;
                
                lines.Add(textField.text.Substring(startIndex, length));
                returnString += textField.text.Substring(startIndex, length).TrimEnd();
                if(i < textField.cachedTextGenerator.lines.Count - 1)
                {
                    returnString += Environment.NewLine;
                }
            }
            
            // Leaves the field empty. The caller receives the wrapped string and decides when to
            // display it.
            textField.text = string.Empty;
            return returnString;
        }

        private List<BasePanelView> DisplayPanelList
        {
            get
            {
                // Created on first use, so adding, removing and back handling need no setup. The
                // list keeps insertion order, and its last element is treated as the topmost
                // panel.
                if(this._DisplayPanelList == null)
                {
                    this._DisplayPanelList = new List<BasePanelView>();
                }

                return this._DisplayPanelList;
            }
        }

        public void AddToDisplayPanelList(BasePanelView basePanelView)
        {
            // No duplicate check is made, so a panel added twice needs two removals.
            DisplayPanelList.Add(basePanelView);
        }

        public void RemoveFromDisplayPanelList(BasePanelView basePanelView)
        {
            // List.Remove drops only the first matching entry and does nothing if the panel is
            // absent.
            DisplayPanelList.Remove(basePanelView);
        }

        public bool HasDisplayPanel()
        {
            return DisplayPanelList.Count > 0;
        }

        // if any panel is displaying, press "Back" Button on Android should close the panel rather than quit the game
        public void OnBackButtonClick()
        {
            // Checks run in a fixed priority order, and each returns after acting. An open loading
            // screen swallows the press, and an open quit prompt is closed. The transition
            // overlay, the daily bonus and the create-player panel each show the quit prompt
            // instead of dismissing themselves.
            if (LoadingScreenView != null && LoadingScreenView.IsShowing())
            {
                return;
            }
            if (QuitGamePanelView.gameObject.activeSelf)
            {
                QuitGamePanelView.Close();
                return;
            }
            if (GameOverlayView.TransitionOverlay.activeSelf)
            {
                QuitGamePanelView.Init();
                QuitGamePanelView.Show(true);
                return;
            }
            if (DailyBonusPanelView.gameObject.activeSelf)
            {
                QuitGamePanelView.Init();
                QuitGamePanelView.Show(true);
                return;
            }
            if (CreatePlayerPanelView != null && CreatePlayerPanelView.IsShowing())
            {
                QuitGamePanelView.Init();
                QuitGamePanelView.Show(true);
                return;
            }
            if (UserService.HasTutorialActivated())
            {
                // While a tutorial is active the panel list is ignored. Back continues a
                // TutorialView that has an NPC bubble, or otherwise toggles the quit prompt.
                TutorialView tutorialView = TutorialListView.GetComponentInChildren<TutorialView>();
                if (tutorialView != null && tutorialView.NpcBubble != null)
                {
                    tutorialView.OnContinueButtonClick();
                }
                else if(QuitGamePanelView.gameObject.activeSelf)
                {
                    QuitGamePanelView.Close();
                }
                else
                {
                    QuitGamePanelView.Init();
                    QuitGamePanelView.Show(true);
                }
                return;
            }
            if (DisplayPanelList.Count > 0)
            {
                // Only the most recently added panel is handled. Panels with an open inner
                // container close that container first. Panels whose confirm or close button is
                // hidden either show the quit prompt or ignore the press. Any panel not listed
                // gets OnCloseButtonClick.
                int index = DisplayPanelList.Count - 1;
                if (DisplayPanelList[index] == EarnPanelView)
                {
                    EarnPanelView.OnConfirmButtonClick();
                }
                else if (DisplayPanelList[index] == FoodQuizResultPanelView)
                {
                    // While its confirm button is hidden, the quiz result panel ignores the back
                    // press entirely.
                    if (FoodQuizResultPanelView.ConfirmButton.gameObject.activeSelf)
                    {
                        FoodQuizResultPanelView.OnConfirmButtonClick();
                    }
                }
                else if (DisplayPanelList[index] == TriggerEventResultPanelView)
                {
                    TriggerEventResultPanelView.OnCollectButtonClick();
                }
                else if (DisplayPanelList[index] == PlayerSkillPanelView)
                {
                    // The upgrade container closes before the panel itself.
                    if (PlayerSkillPanelView.UpgradeContainer.activeSelf)
                    {
                        PlayerSkillPanelView.OnCloseUpgradeContainerButtonClick();
                    }
                    else
                    {
                        PlayerSkillPanelView.OnCloseButtonClick();
                    }
                }
                else if (DisplayPanelList[index] == RecipeIndexPanelView)
                {
                    if (RecipeIndexPanelView.EventElementGrid.gameObject.activeSelf)
                    {
                        RecipeIndexPanelView.OnBackButtonClick();
                    }
                    else
                    {
                        RecipeIndexPanelView.OnCloseButtonClick();
                    }
                }
                else if (DisplayPanelList[index] == IngredientPanelView)
                {
                    if (IngredientPanelView.UpgradeContainer.activeSelf)
                    {
                        IngredientPanelView.OnCloseUpgradeContainerButtonClick();
                    }
                    else
                    {
                        IngredientPanelView.OnCloseButtonClick();
                    }
                }
                else if (DisplayPanelList[index] == DecorationPanelView)
                {
                    DecorationPanelView.OnBackButtonClick();
                }
                else if (DisplayPanelList[index] == ShopGachaPanelView)
                {
                    // Inner containers are checked in a fixed order: guide, pattern, retry, then
                    // the result is confirmed. With none of them open, the quit prompt appears.
                    if(ShopGachaPanelView.GachaGuideContainer.activeSelf)
                    {
                        ShopGachaPanelView.OnCloseGachaGuideButtonClick();
                    }
                    else if(ShopGachaPanelView.PatternContainer.activeSelf)
                    {
                        ShopGachaPanelView.OnClosePatternContainerClick();
                    }
                    else if(ShopGachaPanelView.RetryContainer.activeSelf)
                    {
                        ShopGachaPanelView.OnCloseRetryButtonClick();
                    }
                    else if(ShopGachaPanelView.ResultContainer.activeSelf)
                    {
                        ShopGachaPanelView.OnConfirmResultButtonClick();
                    }
                    else
                    {
                        QuitGamePanelView.Init();
                        QuitGamePanelView.Show(true);
                    }
                }
                else if (DisplayPanelList[index] == ShopMatchPanelView)
                {
                    if(ShopMatchPanelView.MatchGuideContainer.activeSelf)
                    {
                        ShopMatchPanelView.OnCloseMatchGuideButtonClick();
                    }
                    else if(ShopMatchPanelView.RetryContainer.activeSelf)
                    {
                        ShopMatchPanelView.OnCloseRetryButtonClick();
                    }
                    else if(ShopMatchPanelView.ResultContainer.activeSelf)
                    {
                        ShopMatchPanelView.OnConfirmResultButtonClick();
                    }
                    else
                    {
                        QuitGamePanelView.Init();
                        QuitGamePanelView.Show(true);
                    }
                }
                else if (DisplayPanelList[index] == RecipePanelView)
                {
                    RecipePanelView.OnBackButtonClick();
                }
                else if (DisplayPanelList[index] == GachaRecipePanelView)
                {
                    // Info and tool containers close before the panel itself, in the order dish
                    // info, magic powder info, tool.
                    if (GachaRecipePanelView.DishInfoContainer.activeSelf)
                    {
                        GachaRecipePanelView.OnCloseDishInfoContainerButtonClick();
                    }
                    else if (GachaRecipePanelView.MagicPowderInfoContainer.activeSelf)
                    {
                        GachaRecipePanelView.OnCloseMagicPowderInfoContainerButtonClick();
                    }
                    else if (GachaRecipePanelView.ToolContainer.activeSelf)
                    {
                        GachaRecipePanelView.OnCloseToolContainerButtonClick();
                    }
                    else
                    {
                        GachaRecipePanelView.OnCloseButtonClick();
                    }
                }
                else if (DisplayPanelList[index] == GachaRecipeResultPanelView)
                {
                    if (GachaRecipeResultPanelView.ConfirmButton.gameObject.activeSelf)
                    {
                        GachaRecipeResultPanelView.OnConfirmButtonClick();
                    }
                    else if (GachaRecipeResultPanelView.ServeButton.gameObject.activeSelf)
                    {
                        GachaRecipeResultPanelView.OnServeButtonClick();
                    }
                    else
                    {
                        QuitGamePanelView.Init();
                        QuitGamePanelView.Show(true);
                    }
                }
                else if (DisplayPanelList[index] == ChefChallengeBubbleView)
                {
                    ChefChallengeBubbleView.OnContinueButtonClick();
                }
                else if (DisplayPanelList[index] == ChefChallengePanelView)
                {
                    // When the challenge can be completed, back presses Complete only if both the
                    // complete container and its button are shown. Otherwise the press does
                    // nothing.
                    if(!UserService.CanCompleteChefChallenge())
                    {
                        if (ChefChallengePanelView.ChallengeRewardContainer.activeSelf)
                        {
                            ChefChallengePanelView.OnCloseChallengeRewardButtonClick();
                        }
                        else
                        {
                            ChefChallengePanelView.OnCloseButtonClick();
                        }
                    }
                    else if(ChefChallengePanelView.CompleteContainer.gameObject.activeSelf
                        && ChefChallengePanelView.CompleteButton.gameObject.activeSelf)
                    {
                        ChefChallengePanelView.OnCompleteButtonClick();
                    }
                }
                else if (DisplayPanelList[index] == DinerLevelUpPanelView)
                {
                    if(DinerLevelUpPanelView.ConfirmButton.gameObject.activeSelf)
                    {
                        DinerLevelUpPanelView.OnConfirmButtonClick();
                    }
                    else
                    {
                        QuitGamePanelView.Init();
                        QuitGamePanelView.Show(true);
                    }
                }
                else if (DisplayPanelList[index] == WhatsNewPanelView)
                {
                    if (WhatsNewPanelView.WhatsNewContainer.activeSelf)
                    {
                        WhatsNewPanelView.OnCloseWhatsNewButtonClick();
                    }
                    else
                    {
                        WhatsNewPanelView.OnCloseButtonClick();
                    }
                }
                else if (DisplayPanelList[index] == TriggerEventPanelView)
                {
                    if (TriggerEventPanelView.ConfirmButton.gameObject.activeSelf)
                    {
                        TriggerEventPanelView.OnConfirmButtonClick();
                    }
                    else
                    {
                        QuitGamePanelView.Init();
                        QuitGamePanelView.Show(true);
                    }
                }
                else if (DisplayPanelList[index] == FBConnectPanelView)
                {
                    // Back closes the panel while its connect container is shown, and confirms
                    // otherwise.
                    if (FBConnectPanelView.ConnectContainer.activeSelf)
                    {
                        FBConnectPanelView.OnCloseButtonClick();
                    }
                    else
                    {
                        FBConnectPanelView.OnConfirmButtonClick();
                    }
                }
                else if (DisplayPanelList[index] == FoodQuizPanelView || DisplayPanelList[index] == PetIntroPanelView || DisplayPanelList[index] == ChefChallengeTransitionOverlayView)
                {
                    // Back cannot dismiss these three panels; it always brings up the quit prompt.
                    QuitGamePanelView.Init();
                    QuitGamePanelView.Show(true);
                }
                else if (DisplayPanelList[index] == NpcIntroPanelView)
                {
                    if(NpcIntroPanelView.ConfirmButton.gameObject.activeSelf)
                    {
                        NpcIntroPanelView.OnConfirmButtonClick();
                    }
                    else
                    {
                        QuitGamePanelView.Init();
                        QuitGamePanelView.Show(true);
                    }
                }
                else if (DisplayPanelList[index] == CloudActionPanelView)
                {
                    // Without a visible close button, back is ignored for this panel.
                    if(CloudActionPanelView.CloseButton.gameObject.activeSelf)
                    {
                        CloudActionPanelView.OnCloseButtonClick();
                    }
                }
                else if (DisplayPanelList[index] == SettingPanelView)
                {
                    if(SettingPanelView.LanguageContainer.activeSelf)
                    {
                        SettingPanelView.OnCloseLanguageButtonClick();
                    }
                    else
                    {
                        SettingPanelView.OnCloseButtonClick();
                    }
                }
                else
                {
                    // Default for every other registered panel.
                    DisplayPanelList[index].OnCloseButtonClick();
                }
            }
            else if(HUDView.EditMenuContainer.activeSelf)
            {
                // With no registered panels, an open HUD edit menu is closed before falling back
                // to the quit prompt.
                HUDView.OnCloseEditMenuButtonClick();
            }
            else
            {
                QuitGamePanelView.Init();
                QuitGamePanelView.Show(true);
            }
        }

        public void OpenFacebookLink()
        {
        }

        public void OpenTTBLink()
        {
            // Opens a fixed external URL through Application.OpenURL. The following Open...Link
            // methods differ only in the URL they open.
            Application.OpenURL("https://go.onelink.me/4286396536?pid=quarenex");
        }

        public void OpenEVLLink()
        {
            Application.OpenURL("https://go.onelink.me/1770662112?pid=quarenex");
        }

        public void OpenREDLink()
        {
            Application.OpenURL("https://go.onelink.me/fWUA?pid=quarenex");
        }

        public void OpenMTDLink()
        {
            Application.OpenURL("https://go.onelink.me/vNRY?pid=quarenex");
        }

        public void OpenTMTLink()
        {
            Application.OpenURL("https://go.onelink.me/OSZo?pid=QUARENEXXpromo");
        }

        public void OpenAppLink()
        {
            Application.OpenURL("market://details?id=com.melsatra.google.quarenex");
        }

        public void SendSupportMail()
        {
            // Builds a mailto URL whose subject and body are percent-encoded by EscapeURL, and
            // hands it to Application.OpenURL so the device's mail handler composes the message.
            string supportMail = "support@studio-help.example";
            string subject = "Support%20For%20" + EscapeURL(ApplicationDetails.CurrentDetails.IosInfo.ApplicationName);
            string referenceId = HUDView.FacebookService.GetFbId();
            // A non-empty id from HUDView.FacebookService is passed through
            // CommonUIFunction.EncodeString before it goes into the body.
            if(referenceId != string.Empty)
            {
                referenceId = CommonUIFunction.EncodeString(referenceId);
            }
            // Placeholder {6} is Environment.NewLine and separates the fields. {0} is the current
            // UTC time, {1} and {2} come from ApplicationDetails, {3} is
            // SystemInfo.deviceUniqueIdentifier, {4} and {5} are the device model and OS, and {7}
            // is referenceId.
            string body = string.Format("--------DO NOT DELETE!--------{6} UTC Time:{0}{6} Game:{1}{6} Version:{2}{6} Reference ID:{3}{6}{4}  OS:{5}{6} Code:{7}{6}--------DO NOT DELETE!--------{6}",
                DateTime.UtcNow,
                ApplicationDetails.CurrentDetails.SkinName,
                ApplicationDetails.CurrentDetails.ApplicationVersion,
                SystemInfo.deviceUniqueIdentifier,
                SystemInfo.deviceModel,
                SystemInfo.operatingSystem,
                Environment.NewLine,
                referenceId
                );
            // The greeting is appended after the marker block, and the whole body is escaped once,
            // so its line breaks are percent-encoded too.
            string content = EscapeURL(body + "Dear Melsatra, " + Environment.NewLine);
            // Logs the exact URL that is passed to OpenURL.
            Debug.Log("mailto:" + supportMail +"?subject=" + subject + "&body=" + content);
            Application.OpenURL("mailto:" + supportMail +"?subject=" + subject + "&body=" + content);
        }

        private string EscapeURL(string url)
        {
            return WWW.EscapeURL(url).Replace("+", "%20");
        }

        public void ShowLoadingText(bool show)
        {
            // true calls Show(true) and then Init; false only closes the view.
            if (show)
            {
                LoadingTextView.Show(true);
                LoadingTextView.Init();
            }
            else
            {
                LoadingTextView.Close();
            }
        }

        public void RefreshLanguage()
        {
            // Only these four views are refreshed here. Init calls this at the end of startup.
            HUDView.RefreshLanguage();
            OptionPanelView.RefreshLanguage();
            SettingPanelView.RefreshLanguage();
            GameOverlayView.RefreshLanguage();
        }

        #endregion
    }
}
