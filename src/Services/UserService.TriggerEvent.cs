/*
 * Loads the trigger event tables once and answers lookups on them. It finds an event by id, checks
 * it against the player's diner level, and lists that event's scenes and its translated texts.
 */
using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region TriggerEvent
        /// <summary>
        /// Loaded on first read and then cached for the service's lifetime, so later changes to the
        /// table are not seen.
        /// </summary>
        [Preload]
        public List<TriggerEvent> TriggerEventList {
            get{
                if (_TriggerEventList == null)
                    _TriggerEventList = TriggerEventDao.GetAll().ToList();

                return _TriggerEventList;
            }
        }
        private List<TriggerEvent> _TriggerEventList;

        /// <summary>
        /// Returns null for an unknown id, and CanTriggerEvent accepts that null as "cannot
        /// trigger".
        /// </summary>
        public TriggerEvent GetTriggerEvent(int triggerEventId)
        {
            return TriggerEventList.FirstOrDefault(x=>x.TriggerEventId == triggerEventId);
        }

        /// <summary>
        /// False for no event (null) or a diner level outside its range.
        /// </summary>
        public bool CanTriggerEvent(TriggerEvent triggerEvent)
        {
            // Both range ends are inclusive. For a range of 3 to 5, diner levels 3 and 5 pass and
            // level 6 fails.
            return triggerEvent != null && triggerEvent.StartDinerLevel <= UserData.DinerLevel && UserData.DinerLevel <= triggerEvent.EndDinerLevel;
        }

        [Preload]
        public List<TriggerEventScene> TriggerEventSceneList {
            get{
                if (_TriggerEventSceneList == null)
                    _TriggerEventSceneList = TriggerEventSceneDao.GetAll().ToList();

                return _TriggerEventSceneList;
            }
        }
        private List<TriggerEventScene> _TriggerEventSceneList;

        public List<TriggerEventScene> GetTriggerEventSceneList(int triggerEventId)
        {
            // Gives a new list each call, in the loaded table order, and an empty list when the
            // event has no scenes.
            return TriggerEventSceneList.Where(x=>x.TriggerEventId == triggerEventId).ToList();
        }

        [Preload]
        public List<TriggerEventText> TriggerEventTextList {
            get{
                if (_TriggerEventTextList == null)
                    _TriggerEventTextList = TriggerEventTextDao.GetAll().ToList();

                return _TriggerEventTextList;
            }
        }
        private List<TriggerEventText> _TriggerEventTextList;

        /// <summary>
        /// The text of that type for the trigger event in the player's language; "" when missing.
        /// </summary>
        public string GetTriggerEventText(int triggerEventId, string triggerEventTextType)
        {
            // If several rows share the id and type, the first one loaded wins.
            TriggerEventText text = TriggerEventTextList.FirstOrDefault(x=>x.TriggerEventId == triggerEventId && x.TriggerEventTextType == triggerEventTextType);
            return text == null ? string.Empty : GetLanguageText(text.TextEN, text.TextZHTW, text.TextZHCN, text.TextFR, text.TextJP, text.TextKR, text.TextTH);
        }
        #endregion
    }
}
