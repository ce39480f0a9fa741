/*
 * Lists the current event's packs with a countdown. The first Init builds one element per pack
 * config, ordered by purchase cost from highest to lowest, and shrinks the background on narrow
 * screens; later Init calls only resubscribe the existing elements. The panel watches
 * EventPackRemainTime to update the countdown and closes itself when it reaches zero, and closing
 * also refreshes the HUD's event pack button.
 */
using QUARENEX.Business;
using QUARENEX.Services;
using Melsatra;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    public class EventPackPanelView : BasePanelView
    {
        /// <summary>
        /// Captured on the first Init and reused for the subscription on every later Init.
        /// </summary>
        private UserData _userData;

        public RectTransform BackgroundRect;
        public Text EventPackTitleText;
        public Text RemainTimeText;
        public LayoutGroup ElementGrid;
        public GameObject ElementPrefab;

        private bool _inited;
        private List<EventPackElementView> _elementList = new List<EventPackElementView>();

        /// <summary>
        /// The element list and the background adjustment run only once, so reopening the panel
        /// neither duplicates elements nor shrinks the background again.
        /// </summary>
        public void Init()
        {
            if (!_inited)
            {
                _inited = true;
                _userData = UserService.UserData;
                _elementList = UserService.GetEventPackConfigList(_userData.EventPackEventId)
                    .OrderByDescending(x => UserService.GetStoreProduct(x.StoreProductId).PurchaseCost)
                    .Select(x => CreateElementView(x)).ToList();
                // Screens narrower than a 0.56 aspect shrink the background. For example, aspect
                // 0.50 gives (0.06 / 0.06) × 65 = 65 at the bottom and 50 at the top.
                if (Camera.main.aspect < 0.56f)
                {
                    float bottomHeight = (0.56f - Camera.main.aspect) / 0.06f * 65f;
                    float topHeight = (0.56f - Camera.main.aspect) / 0.06f * 50f;
                    BackgroundRect.offsetMin = new Vector2(BackgroundRect.offsetMin.x, BackgroundRect.offsetMin.y + bottomHeight);
                    BackgroundRect.offsetMax = new Vector2(BackgroundRect.offsetMax.x, BackgroundRect.offsetMax.y - topHeight);
                }
            }
            else
            {
                foreach (var elementView in _elementList)
                {
                    elementView.Resubscribe();
                }
            }
            // The title is keyed by ServerEventId, while the pack list is keyed by
            // EventPackEventId.
            EventPackTitleText.text = UserService.GetOtherText("EventPackTitle", UserService.UserData.ServerEventId);
            AddDisposable(PropertyWeakSubscription.Subscribe
                <UserData, int>(_userData, () => _userData.EventPackRemainTime, OnEventPackRemainTimeChanged));
            OnEventPackRemainTimeChanged();
            RefreshLanguage();
        }

        public EventPackElementView CreateElementView(EventPackConfig eventPackConfig)
        {
            var instantiatedGameObject = Instantiate(ElementPrefab, ElementGrid.transform);
            var elementView = instantiatedGameObject
                .GetComponent<EventPackElementView>();
            elementView.Init(eventPackConfig);
            return elementView;
        }

        public void OnEventPackRemainTimeChanged()
        {
            // Reaching zero closes the panel, and the countdown text is still written afterwards.
            if (_userData.EventPackRemainTime == 0)
            {
                Close();
            }
            RemainTimeText.text = string.Format(UserService.GetUIText("StarterPackPanelText1"),
                Converters.UnitTimerText(_userData.EventPackRemainTime, true));
        }

        /// <summary>
        /// Refreshes the HUD's event pack button before the base close runs.
        /// </summary>
        public override void Close()
        {
            ViewManager.HUDView.UpdateEventPackButton();
            base.Close();
        }
    }
}
