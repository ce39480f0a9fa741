/*
 * Init builds or reuses the tiles, finds the type's spot, and marks the equipped tile. Update then
 * polls the spot every frame and re-marks the tiles when its customization changes. Close ends the
 * tiles' subscriptions and hides the background.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QUARENEX.Business;

namespace QUARENEX.Views
{
    /// <summary>
    /// Tiles for every customization of one type, with the one on the type's spot marked as
    /// equipped. The tiles are built again only when the type changes; the mark follows the spot
    /// while the panel is open.
    /// </summary>
    public class DecorationPanelView : BasePanelView
    {
        public LayoutGroup ElementGrid;
        public GameObject ElementPrefab;

        /// <summary>
        /// Null until the first Init, so the first call always builds tiles.
        /// </summary>
        private string _customizationType;
        private UserCustomizationSpot _userCustomizationSpot;
        /// <summary>
        /// The id last pushed to the tiles; Update compares the spot against it so tiles are
        /// re-marked only on change.
        /// </summary>
        private int _equippedCustomizationId;
        private List<DecorationElementView> _elementList = new List<DecorationElementView>();

        public void Init(string customizationType)
        {
            // Shown on every Init; Close hides it again.
            ViewManager.ShowAnimatedBackground("Blue", 2);
            if (_customizationType != customizationType)
            {
                _customizationType = customizationType;
                // A different type destroys the old tiles before new ones are made for the new
                // type.
                foreach (var element in _elementList)
                {
                    Destroy(element.gameObject);
                }
                // Tiles are ordered by unlock diner level, then by id for items of the same level.
                _elementList = UserService.UserCustomizationDict.Values
                    .Where(x => x.Customization.CustomizationType == customizationType)
                    .OrderBy(x => x.Customization.UnlockDinerLevel).ThenBy(x => x.CustomizationId)
                    .Select(x => CreateElementView(x)).ToList();
            }
            else
            {
                // For the same type the tiles are kept. They resubscribe because Close cleared
                // their subscriptions.
                foreach (var element in _elementList)
                {
                    element.Resubscribe();
                }
            }
            // Looked up again on each Init, since the type may have changed.
            _userCustomizationSpot = UserService.GetUserCustomizationSpot(customizationType);
            UpdateEquippedState();
            RefreshLanguage();
        }

        public DecorationElementView CreateElementView(UserCustomization userCustomization)
        {
            GameObject go = Instantiate(ElementPrefab, ElementGrid.transform);
            DecorationElementView view = go.GetComponent<DecorationElementView>();
            view.Init(userCustomization);
            return view;
        }

        /// <summary>
        /// Does nothing until Init has set a spot.
        /// </summary>
        private void Update()
        {
            if (_userCustomizationSpot != null && _userCustomizationSpot.CustomizationId != _equippedCustomizationId)
            {
                UpdateEquippedState();
            }
        }

        private void UpdateEquippedState()
        {
            _equippedCustomizationId = _userCustomizationSpot.CustomizationId;
            foreach (var element in _elementList)
            {
                element.UpdateEquippedState(_equippedCustomizationId);
            }
        }

        public void OnBackButtonClick()
        {
            SoundManager.PlayButtonClose();
            Close();
        }

        /// <summary>
        /// Tile subscriptions end first, then the background hides, then the base hides the panel
        /// and leaves the display list.
        /// </summary>
        public override void Close()
        {
            foreach (var element in _elementList)
            {
                element.ClearDisposables();
            }
            ViewManager.HideAnimatedBackground();
            base.Close();
        }
    }
}
