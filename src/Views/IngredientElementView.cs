/*
 * Displays one owned ingredient in the ingredient grid: its icon, its rarity, its live quantity
 * and, for event ingredients, a remove button. Init binds the data and calls Resubscribe.
 * Resubscribe drops earlier subscriptions, watches Quantity through a weak property subscription
 * and pushes the current value. The remove button hands the ingredient to the ingredient panel's
 * remove dialog.
 */
using QUARENEX.Business;
using Melsatra;
using System;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;
namespace QUARENEX.Views
{
    public class IngredientElementView : BaseElementView
    {
        public Image ButtonBackground;
        public Image IngredientIcon;
        public Button RemoveButton;
        public Text RarityText;
        public Text QuantityText;
        public UserIngredient UserIngredient { get; set; }

        public void Init(UserIngredient userIngredient)
        {
            UserIngredient = userIngredient;
            IngredientIcon.sprite = ViewManager.UIAtlas.GetSprite(UserIngredient.Ingredient.Icon);

            // Only ingredients with a positive EventId can be removed; for any other value the
            // button stays hidden.
            RemoveButton.gameObject.SetActive(UserIngredient.Ingredient.EventId > 0);

            Resubscribe();
        }

        public void Resubscribe()
        {
            ClearDisposables();
            ViewManager.UpdateRarityText(RarityText, (UserIngredient.Ingredient.Rarity));
            AddDisposable(PropertyWeakSubscription.Subscribe(UserIngredient, () => UserIngredient.Quantity, OnQuantityChanged));

            // Called once by hand so the text and visibility match the quantity before any change
            // notification arrives.
            OnQuantityChanged();
        }

        public void OnQuantityChanged()
        {
            QuantityText.text = UserIngredient.Quantity.ToString();
            // The whole element hides at zero, so an ingredient spent down to nothing drops out of
            // the grid without being destroyed.
            gameObject.SetActive(UserIngredient.Quantity > 0);
        }

        public void OnRemoveButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.IngredientPanelView.OpenRemoveContainer(UserIngredient);
        }
    }
}
