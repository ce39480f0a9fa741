/*
 * Runs the ingredient storage screen: a grid of ingredient elements, a capacity line, an upgrade
 * dialog for storage size and a confirm dialog for removing one ingredient. Init builds the
 * element views once from the user's ingredient list, and on later openings it only resubscribes
 * them. It also watches the inventory level so the capacity and upgrade texts refresh. Elements
 * call OpenRemoveContainer, and the confirm handler spends that ingredient through UserService.
 * Close clears every element's subscriptions, so Init has to run again before the panel is next
 * shown.
 */
using DG.Tweening;
using QUARENEX.Business;
using QUARENEX.Services;
using Melsatra;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class IngredientPanelView : BasePanelView
    {
        public Text CapacityText;

        public LayoutGroup ElementGrid;
        public GameObject ElementPrefab;

        public Button OpenUpgradeContainerButton;
        public GameObject UpgradeContainer;
        public GameObject UpgradeContent;
        public Text UpgradeCountText;
        public Text UpgradeDescriptionText;
        public Button UpgradeButton;
        public Image UpgradeButtonBackground;
        public Image UpgradeCurrencyIcon;
        public Text UpgradeCurrencyAmountText;

        public GameObject RemoveContainer;
        public GameObject RemoveContent;
        public Image RemoveIngredientIcon;
        public Text RemoveIngredientRarityText;
        public Text RemoveIngredientQuantityText;
        public Text RemoveDescriptionText;

        /// <summary>
        /// Set by the first Init; it guards the one-time creation of element views so later
        /// openings reuse them.
        /// </summary>
        private bool _inited;
        /// <summary>
        /// One view per user ingredient, in SortOrder; Close and RefreshLanguage both walk this
        /// list.
        /// </summary>
        List<IngredientElementView> _elementList = new List<IngredientElementView>();
        UserData _userData { get; set; }

        public void Init()
        {
            ViewManager.ShowAnimatedBackground("Purple", 0);

            if (!_inited)
            {
                _userData = UserService.UserData;
                _inited = true;
                // Views are created only on this first pass, in SortOrder; later Init calls do not
                // rebuild the list from UserIngredientList.
                _elementList = UserService.UserIngredientList.OrderBy(x => x.Ingredient.SortOrder).Select(x => CreateElementView(x)).ToList();
            }
            else
            {
                foreach (IngredientElementView e in _elementList)
                {
                    // Close cleared each element's subscriptions, so they are rebuilt here instead
                    // of recreating the views.
                    e.Resubscribe();
                }
            }

            // Keeps the capacity and upgrade texts in step with InventoryLevel; the direct call
            // below sets them for the current level.
            AddDisposable(PropertyWeakSubscription.Subscribe(_userData, () => _userData.InventoryLevel, OnInventoryLevelChanged));

            OnInventoryLevelChanged();

            // Scrolls the first vertical layout among the children back to the top by zeroing its
            // anchored y while keeping its x.
            RectTransform parentRT = GetComponentInChildren<VerticalLayoutGroup>().GetComponent<RectTransform>();
            parentRT.anchoredPosition = new Vector2(parentRT.anchoredPosition.x, 0f);
            // The upgrade dialog always starts closed when the panel opens.
            UpgradeContainer.SetActive(false);

            RefreshLanguage();
        }

        /// <summary>
        /// Instantiates the prefab under the grid so the layout group positions it, then
        /// initialises the view with the given ingredient.
        /// </summary>
        public IngredientElementView CreateElementView(UserIngredient userIngredient)
        {
            GameObject go = Instantiate(ElementPrefab, ElementGrid.transform);
            
            IngredientElementView view = go.GetComponent<IngredientElementView>();
            view.Init(userIngredient);
            return view;
        }

        public void OnInventoryLevelChanged()
        {
            // A null NextInventoryLevel means storage is at its top level: the upgrade button
            // hides and the other capacity template is used.
            OpenUpgradeContainerButton.gameObject.SetActive(_userData.NextInventoryLevel != null);
            if (_userData.NextInventoryLevel != null)
            {
                // Shows the slot gain; for example, a current Count of 50 and a next Count of 70
                // give "+20".
                UpgradeCountText.text = "+" + (_userData.NextInventoryLevel.Count - _userData.CurrentInventoryLevel.Count).ToString();
                UpgradeDescriptionText.text = string.Format(UserService.GetUIText("IngredientPanelText4"), UserService.GetNextStorageCount());
                // Fills the localized template with the total stored quantity and the current
                // capacity.
                CapacityText.text = string.Format(UserService.GetUIText("IngredientPanelText2"), UserService.GetTotalIngredientQuantity(), UserService.GetCurrentStorageCount());
            }
            else
            {
                // Closes an upgrade dialog that was left open if this change reached the top
                // level.
                UpgradeContainer.SetActive(false);
                CapacityText.text = string.Format(UserService.GetUIText("IngredientPanelText3"), UserService.GetTotalIngredientQuantity(), UserService.GetCurrentStorageCount());
            }
        }

        /// <summary>
        /// Drops every element's subscriptions before closing and returns the HUD to the Kitchen
        /// menu; the next Init resubscribes them.
        /// </summary>
        public override void Close()
        {
            foreach (IngredientElementView e in _elementList)
            {
                e.ClearDisposables();
            }

            ViewManager.HUDView.ToggleMenu("Kitchen", true);
            base.Close();
        }

        public void OnOpenUpgradeContainerButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // Records the tap with the current storage level as its value.
            UserService.TrackStats("upgradestorage_tap", _userData.CurrentInventoryLevel.Level.ToString(), string.Empty, string.Empty);
            StartCoroutine(ShowUpgradeContainerAnimation());
        }

        /// <summary>
        /// Opens the upgrade dialog with a pop: scale goes from 0.95 to 0.98 over 0.2 s with an
        /// overshooting ease, then settles to 1 over 0.1 s. SetUpdate(true) and the realtime wait
        /// keep it running when the time scale is zero.
        /// </summary>
        IEnumerator ShowUpgradeContainerAnimation()
        {
            float duration = 0.2f;
            UpgradeContainer.SetActive(true);

            UpgradeContent.transform.localScale = Vector3.one * 0.95f;
            UpgradeContent.transform.DOScale(Vector3.one * 0.98f, duration).SetUpdate(true).SetEase(Ease.OutBack, 5f);
            if (_userData.NextInventoryLevel != null)
            {
                // The icon sprite name is "icon_" followed by the lower-cased currency type.
                UpgradeCurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_" + _userData.NextInventoryLevel.UpgradeCurrencyType.ToLower());
                UpgradeCurrencyIcon.SetNativeSize();
                UpgradeCurrencyAmountText.text = Converters.ShortenNumberText(_userData.NextInventoryLevel.UpgradeCurrencyAmount);
                ViewManager.UpdateBuyCurrencyText(UpgradeCurrencyAmountText, _userData.NextInventoryLevel.UpgradeCurrencyType);

                // For non-Gem currencies the button is disabled and greyed when the user can't
                // afford the cost. For Gem it stays enabled and purple, and the click handler does
                // the affordability check.
                if (_userData.NextInventoryLevel.UpgradeCurrencyType != "Gem")
                {
                    bool canBuy = UserService.CanSpendCurrency(_userData.NextInventoryLevel.UpgradeCurrencyType, _userData.NextInventoryLevel.UpgradeCurrencyAmount);
                    UpgradeButton.enabled = canBuy;
                    UpgradeButtonBackground.sprite = ViewManager.UIAtlas.GetSprite(canBuy ? "button_blue_2" : "button_grey_2");
                }
                else
                {
                    UpgradeButton.enabled = true;
                    UpgradeButtonBackground.sprite = ViewManager.UIAtlas.GetSprite("button_purple_2");
                }
            }

            // Waits out the first tween before the settle step starts.
            yield return new WaitForSecondsRealtime(duration);

            UpgradeContent.transform.DOScale(Vector3.one, duration / 2f).SetUpdate(true).SetEase(Ease.OutQuad);
        }

        public void OnCloseUpgradeContainerButtonClick()
        {
            SoundManager.PlayButtonClose();
            UserService.TrackStats("upgradestorage_close", _userData.CurrentInventoryLevel.Level.ToString(), string.Empty, string.Empty);
            UpgradeContainer.SetActive(false);
        }

        public void OnUpgradeButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            UserService.TrackStats("upgradestorage_upgrade", _userData.CurrentInventoryLevel.Level.ToString(), string.Empty, string.Empty);
            // The upgrade and the closing of the dialog happen only inside the callback passed to
            // CheckCanSpendCurrency, not directly in this handler.
            ViewManager.CheckCanSpendCurrency(_userData.NextInventoryLevel.UpgradeCurrencyType, _userData.NextInventoryLevel.UpgradeCurrencyAmount, () =>
            {
                UserService.UpgradeInventory();
                UpgradeContainer.SetActive(false);
            });
        }

        /// <summary>
        /// The ingredient shown in the remove dialog; the confirm handler reads it, so
        /// OpenRemoveContainer must set it first.
        /// </summary>
        UserIngredient _currentRemoveIngredient;
        /// <summary>
        /// Called from an element's remove button; fills the dialog with that ingredient's icon,
        /// rarity, quantity and localized name, then animates the dialog open.
        /// </summary>
        public void OpenRemoveContainer(UserIngredient userIngredient)
        {
            _currentRemoveIngredient = userIngredient;

            RemoveIngredientIcon.sprite = ViewManager.UIAtlas.GetSprite(_currentRemoveIngredient.Ingredient.Icon);
            ViewManager.UpdateRarityText(RemoveIngredientRarityText, (_currentRemoveIngredient.Ingredient.Rarity));
            RemoveIngredientQuantityText.text = _currentRemoveIngredient.Quantity.ToString();
            RemoveDescriptionText.text = string.Format(UserService.GetUIText("IngredientPanelText6"), UserService.GetOtherText("IngredientName", _currentRemoveIngredient.IngredientId));
            StartCoroutine(ShowRemoveContainerAnimation());
        }

        /// <summary>
        /// Uses the same two-step pop as the upgrade dialog: 0.95 to 0.98 in 0.2 s, then to 1 in
        /// 0.1 s, on unscaled time.
        /// </summary>
        IEnumerator ShowRemoveContainerAnimation()
        {
            float duration = 0.2f;
            RemoveContainer.SetActive(true);

            RemoveContent.transform.localScale = Vector3.one * 0.95f;
            RemoveContent.transform.DOScale(Vector3.one * 0.98f, duration).SetUpdate(true).SetEase(Ease.OutBack, 5f);
            yield return new WaitForSecondsRealtime(duration);

            RemoveContent.transform.DOScale(Vector3.one, duration / 2f).SetUpdate(true).SetEase(Ease.OutQuad);
        }

        public void OnCloseRemoveContainerButtonClick()
        {
            SoundManager.PlayButtonClose();
            RemoveContainer.SetActive(false);
        }

        public void OnConfirmRemoveButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // Removes the ingredient's entire current quantity, not a single unit.
            UserService.SpendIngredient(_currentRemoveIngredient.IngredientId, _currentRemoveIngredient.Quantity);
            RemoveContainer.SetActive(false);
            // Called directly because a removal changes the stored total shown in the capacity
            // text without changing InventoryLevel.
            OnInventoryLevelChanged();
        }

        /// <summary>
        /// Refreshes every element before the panel's own texts.
        /// </summary>
        public override void RefreshLanguage()
        {
            foreach (IngredientElementView e in _elementList)
            {
                e.RefreshLanguage();
            }
            base.RefreshLanguage();
        }
    }
}
