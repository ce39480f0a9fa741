/*
 * Displays one event challenge slot. An uncompleted slot shows what the challenge asks for: a
 * rating, tag or tool icons, a shiny or magic powder marker, or a fixed recipe. A completed slot
 * shows the cooked recipe with its star rating. Init stores the challenge and subscribes to its
 * Completed property, and each change re-renders through UpdateLayout. The update animation first
 * renders the not-completed state, then scales the element down and back up while switching to the
 * real state; a separate UIAnimator effect plays on completion. The recipe button opens one of two
 * detail panels, depending on whether the challenge names a recipe.
 */
using QUARENEX.Business;
using QUARENEX.Services;
using Melsatra;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class EventChallengeElementView : BaseElementView
    {
        /// <summary>
        /// This pair of backgrounds is toggled by completion; forcing the init state always shows
        /// NotCompleteBackground.
        /// </summary>
        public GameObject CompleteBackground;
        public GameObject NotCompleteBackground;
        [Space]
        public GameObject ShinyFrame;
        public Text TopText;
        public Text TopRatingText;
        public Text TopDishText;
        public Image RecipeDish;
        public Image RecipeIcon;
        public Image AnyIcon;
        public GameObject OneTagContainer;
        public Image OneTagIcon;
        public GameObject TwoTagContainer;
        public Image TwoTagIcon1;
        public Image TwoTagIcon2;
        public UIAnimator ShinyEffect;
        public UIAnimator CompleteEffect;
        [Space]
        public List<Image> RatingStarList;

        /// <summary>
        /// Guards the one-time setup of CompleteEffect, so repeated Init calls on a reused element
        /// do not load it again.
        /// </summary>
        private bool _inited;

        public UserEventChallengeRecipe UserEventChallengeRecipe { get; set; }
        /// <summary>
        /// Set from UserService when the challenge is completed or its type is EventDish or
        /// EventPoolDish; the layout reads it and the recipe button passes it to the detail panel.
        /// </summary>
        public UserRecipe UserRecipe { get; set; }

        public void Init(UserEventChallengeRecipe userEventChallengeRecipe)
        {
            if (!_inited)
            {
                _inited = true;
                CompleteEffect.Init("Animations/SkeletonData/UI/complete_effect_SkeletonData");
                // Starts CompleteEffect on "None", so nothing is visible until
                // PlayCompleteAnimation plays "TransitionIn".
                CompleteEffect.PlayAnimation("None", false);
            }
            UserEventChallengeRecipe = userEventChallengeRecipe;
            Resubscribe();
            RefreshLanguage();
        }

        /// <summary>
        /// Clears earlier disposables before subscribing again, so repeated calls do not stack
        /// Completed handlers. The element is hidden when either the challenge or its
        /// EventChallengeRecipe is null. OnCompletedChanged is called once directly so the layout
        /// matches the current state without waiting for a change.
        /// </summary>
        public void Resubscribe()
        {
            ClearDisposables();
            gameObject.SetActive(UserEventChallengeRecipe != null && UserEventChallengeRecipe.EventChallengeRecipe != null);
            if (UserEventChallengeRecipe != null)
            {
                AddDisposable(PropertyWeakSubscription.Subscribe
                    <UserEventChallengeRecipe, bool>(UserEventChallengeRecipe, () => UserEventChallengeRecipe.Completed, OnCompletedChanged));
                OnCompletedChanged();
            }
        }

        public void PlayUpdateAnimation()
        {
            StartCoroutine(UpdateAnimation());
        }

        /// <summary>
        /// The waits use unscaled time. The not-completed layout shows at once; after 0.5 s the
        /// element shrinks to 0.8 over 0.3 s; after another 0.31 s the sound plays, the real layout
        /// is applied, and the element returns to scale 1 with an OutBack ease (overshoot 7).
        /// </summary>
        private IEnumerator UpdateAnimation()
        {
            UpdateLayout(true);
            yield return new WaitForSecondsRealtime(0.5f);
            gameObject.transform.DOScale(0.8f, 0.3f).SetEase(Ease.OutQuad);
            yield return new WaitForSecondsRealtime(0.5f - 0.19f);
            SoundManager.Play("SFX_level_board_item");
            UpdateLayout(false);
            gameObject.transform.DOScale(1f, 0.3f).SetEase(Ease.OutBack, 7);
            yield break;
        }

        /// <summary>
        /// forceInitState overrides the completion flag for the backgrounds and skips the completed
        /// branch, so the layout falls through to the not-completed branch whenever
        /// EventChallengeRecipe exists.
        /// </summary>
        private void UpdateLayout(bool forceInitState = false)
        {
            if (forceInitState)
            {
                CompleteBackground.SetActive(false);
                NotCompleteBackground.SetActive(true);
            }
            else
            {
                CompleteBackground.SetActive(UserEventChallengeRecipe.Completed);
                NotCompleteBackground.SetActive(!UserEventChallengeRecipe.Completed);
            }
            // the reason to call the init state
            // this element can be freezed in the bottom side of scrollview
            // so when initializing the element, its background cannot be updated
            // therefore, the scroll animation should call the forceinitstate firstly
            // because the element is scaled to 0.8, it is temporarily not in the scroll view, so its animation is visible
            if (!forceInitState && UserEventChallengeRecipe.Completed)
            {
                // Fetches UserRecipe again by RecipeId and shows its icon and rating stars; the
                // shiny frame and effect follow the challenge's Shiny flag.
                UserRecipe = UserService.GetUserRecipe(UserEventChallengeRecipe.RecipeId);
                TopText.text = string.Empty;
                TopRatingText.gameObject.SetActive(false);
                AnyIcon.gameObject.SetActive(false);
                OneTagContainer.SetActive(false);
                TwoTagContainer.SetActive(false);
                RecipeIcon.gameObject.SetActive(true);
                RecipeDish.sprite = ViewManager.UIAtlas.GetSprite("dish_1");
                RecipeIcon.sprite = ViewManager.GetRecipeSprite(UserRecipe.Recipe.Icon);
                RecipeIcon.SetNativeSize();
                ShinyFrame.SetActive(UserEventChallengeRecipe.Shiny);
                ShinyEffect.gameObject.SetActive(UserEventChallengeRecipe.Shiny);
                ViewManager.UpdateRecipeIconPosition(RecipeIcon);
                ViewManager.UpdateStarList(UserRecipe.Rating, RatingStarList);
            }
            else if (UserEventChallengeRecipe.EventChallengeRecipe != null)
            {
                // Resets every widget first, including the text colours, so an element reused for
                // another challenge type keeps nothing from its previous layout; each case then
                // turns on only what it needs.
                TopText.text = string.Empty;
                TopRatingText.gameObject.SetActive(false);
                TopRatingText.color = new Color32(255, 196, 77, 255);
                TopDishText.color = new Color32(255, 196, 77, 255);
                AnyIcon.gameObject.SetActive(false);
                OneTagContainer.SetActive(false);
                TwoTagContainer.SetActive(false);
                RecipeIcon.gameObject.SetActive(false);
                RecipeDish.sprite = ViewManager.UIAtlas.GetSprite("dish_1");
                ShinyFrame.SetActive(false);
                ShinyEffect.gameObject.SetActive(false);
                // A ChefChallengeType not listed here keeps the reset state: a plain dish with no
                // icons.
                switch (UserEventChallengeRecipe.EventChallengeRecipe.ChefChallengeType)
                {
                    case "EventRegionDish":
                    case "EventIngredientDish":
                        TopRatingText.gameObject.SetActive(true);
                        // A required Rating of 0 is shown as "1".
                        if (UserEventChallengeRecipe.EventChallengeRecipe.Rating == 0)
                        {
                            TopRatingText.text = "1";
                        }
                        else
                        {
                            TopRatingText.text = UserEventChallengeRecipe.EventChallengeRecipe.Rating.ToString();
                        }
                        // Shows both tag and tool icons when both lookups succeed; otherwise shows
                        // one icon, the tag's if the tag was found and the tool's if not. The tool
                        // is looked up by ToolType with the argument 1.
                        var tag = UserService.GetTag(UserEventChallengeRecipe.TagId);
                        var tool = UserService.GetTool(UserEventChallengeRecipe.ToolType, 1);
                        if (tag != null && tool != null)
                        {
                            TwoTagContainer.SetActive(true);
                            TwoTagIcon1.sprite = ViewManager.UIAtlas.GetSprite(tag.Icon);
                            TwoTagIcon2.sprite = ViewManager.UIAtlas.GetSprite(tool.Icon);
                        }
                        else
                        {
                            OneTagContainer.SetActive(true);
                            if (tag != null)
                            {
                                OneTagIcon.sprite = ViewManager.UIAtlas.GetSprite(tag.Icon);
                            }
                            else
                            {
                                OneTagIcon.sprite = ViewManager.UIAtlas.GetSprite(tool.Icon);
                            }
                        }
                        break;
                    case "ShinyDish":
                        TopText.text = UserService.GetUIText("ShinyDishText");
                        AnyIcon.sprite = ViewManager.UIAtlas.GetSprite("challenge_icon_shiny");
                        AnyIcon.SetNativeSize();
                        AnyIcon.gameObject.SetActive(true);
                        break;
                    case "MagicPowderDish":
                        TopRatingText.gameObject.SetActive(true);
                        if (UserEventChallengeRecipe.EventChallengeRecipe.Rating == 0)
                        {
                            TopRatingText.text = "1";
                        }
                        else
                        {
                            TopRatingText.text = UserEventChallengeRecipe.EventChallengeRecipe.Rating.ToString();
                        }
                        OneTagContainer.SetActive(true);
                        OneTagIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_magicpowder");
                        break;
                    case "EventDish":
                    case "EventPoolDish":
                        // These types name a fixed recipe, so its icon is shown before completion.
                        // Only EventDish switches to the "dish_event" sprite and the alternate
                        // text colour.
                        UserRecipe = UserService.GetUserRecipe(UserEventChallengeRecipe.RecipeId);
                        TopRatingText.gameObject.SetActive(true);
                        if (UserEventChallengeRecipe.EventChallengeRecipe.Rating == 0)
                        {
                            TopRatingText.text = "1";
                        }
                        else
                        {
                            TopRatingText.text = UserEventChallengeRecipe.EventChallengeRecipe.Rating.ToString();
                        }
                        if (UserEventChallengeRecipe.EventChallengeRecipe.ChefChallengeType == "EventDish")
                        {
                            RecipeDish.sprite = ViewManager.UIAtlas.GetSprite("dish_event");
                            TopRatingText.color = new Color32(86, 222, 244, 255);
                            TopDishText.color = new Color32(86, 222, 244, 255);
                        }
                        RecipeIcon.sprite = ViewManager.GetRecipeSprite(UserRecipe.Recipe.Icon);
                        RecipeIcon.SetNativeSize();
                        RecipeIcon.gameObject.SetActive(true);
                        ViewManager.UpdateRecipeIconPosition(RecipeIcon);
                        break;
                }
            }
        }

        public void OnCompletedChanged()
        {
            UpdateLayout();
        }

        /// <summary>
        /// A positive RecipeId means the challenge targets a specific recipe, which opens the
        /// recipe detail panel with this challenge attached; otherwise the challenge detail panel
        /// shows the requirements. UserRecipe is whatever the last layout pass set.
        /// </summary>
        public void OnRecipeButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            if (UserEventChallengeRecipe.RecipeId > 0)
            {
                ViewManager.RecipeDetailPanelView.Show();
                ViewManager.RecipeDetailPanelView.Init(UserRecipe, false, null, UserEventChallengeRecipe);
            }
            else
            {
                ViewManager.ChefChallengeRecipeDetailPanelView.Show();
                ViewManager.ChefChallengeRecipeDetailPanelView.Init(UserEventChallengeRecipe);
            }
        }

        public void PlayCompleteAnimation()
        {
            // Unity cannot start a coroutine on an inactive object, so an element that is hidden
            // in the hierarchy skips the effect.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(CompleteAnimation());
            }
        }

        private IEnumerator CompleteAnimation()
        {
            yield return new WaitForSecondsRealtime(0.5f);
            CompleteEffect.PlayAnimation("TransitionIn", false);
            yield break;
        }
    }
}
