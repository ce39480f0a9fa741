/*
 * The first Init creates one tile per event challenge recipe. Later calls refresh those tiles in
 * place, then write the event name and the point progress. Close ends the tiles' subscriptions but
 * keeps the tiles for the next Init.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using QUARENEX.Business;

namespace QUARENEX.Views
{
    /// <summary>
    /// The running event: its challenge recipe tiles and the event points against the points the
    /// next reward needs.
    /// </summary>
    public class EventPanelView : BasePanelView
    {
        public Text EventNameText;
        public Text EventPointText;
        public LayoutGroup ElementGrid;
        public GameObject ElementPrefab;

        /// <summary>
        /// Stays true for the panel's lifetime, so tiles are built only once.
        /// </summary>
        private bool _inited;
        private List<EventChallengeElementView> _elementList = new List<EventChallengeElementView>();

        public void Init()
        {
            var userEventChallengeRecipeList = UserService.UserEventChallengeRecipeList;
            if (!_inited)
            {
                _inited = true;
                _elementList = userEventChallengeRecipeList.Select(x => CreateElementView(x)).ToList();
            }
            else
            {
                // Tiles are paired with recipes by index. The recipe list must hold at least as
                // many entries as there are tiles, and recipes beyond the tile count get no tile.
                for (int i = 0; i < _elementList.Count; i++)
                {
                    _elementList[i].Init(userEventChallengeRecipeList[i]);
                }
            }
            var userData = UserService.UserData;
            EventNameText.text = UserService.GetOtherText("EventName", userData.ServerEventId);
            // With 120 points and a next reward needing 200, it reads "120/200". With no next
            // reward it reads "120".
            EventPointText.text = userData.NextEventReward == null
                ? userData.UserEventPoint.ToString()
                : userData.UserEventPoint + "/" + userData.NextEventReward.RequireEventPoint;
            RefreshLanguage();
        }

        public EventChallengeElementView CreateElementView(UserEventChallengeRecipe userEventChallengeRecipe)
        {
            GameObject go = Instantiate(ElementPrefab, ElementGrid.transform);
            EventChallengeElementView view = go.GetComponent<EventChallengeElementView>();
            view.Init(userEventChallengeRecipe);
            return view;
        }

        /// <summary>
        /// Tiles are not destroyed; the next Init re-inits them.
        /// </summary>
        public override void Close()
        {
            foreach (var element in _elementList)
            {
                element.ClearDisposables();
            }
            base.Close();
        }
    }
}
