/*
 * Holds debug switches on UserService as in-memory properties, each flipped by its own toggle
 * method; nothing here reads or writes storage. The trigger event cheat steps through the ids
 * found in TriggerEventList.
 */
using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region Cheat
        /// <summary>
        /// The cheat flags are not saved: every start has them off.
        /// </summary>
        public bool CheatBuyIAP { get; private set; }
        public bool CheatSkipVideo { get; private set; }
        public bool CheatForceShiny { get; private set; }
        public bool CheatShowHint { get; private set; }
        public bool CheatEventSeatCooldown { get; private set; }
        /// <summary>
        /// 0 = none; the toggle steps through the trigger event ids in order, then back to 0.
        /// </summary>
        public int CheatTriggerEventId { get; private set; }

        public void ToggleCheatBuyIAP()
        {
            CheatBuyIAP = !CheatBuyIAP;
        }

        public void ToggleCheatSkipVideo()
        {
            CheatSkipVideo = !CheatSkipVideo;
        }

        public void ToggleCheatForceShiny()
        {
            CheatForceShiny = !CheatForceShiny;
        }

        public void ToggleCheatShowHint()
        {
            CheatShowHint = !CheatShowHint;
        }

        public void ToggleCheatEventSeatCooldown()
        {
            CheatEventSeatCooldown = !CheatEventSeatCooldown;
        }

        public void ToggleCheatTriggerEventId()
        {
            // The ids are sorted on each call. Example with ids 3, 5 and 9: from 0, IndexOf gives
            // -1, so the next id is 3. From 5 the index is 1, giving 9. From 9, index 2 + 1 is not
            // below 3, so it returns to 0. An id no longer in the list also restarts at the first,
            // and an empty list always gives 0.
            List<int> idList = TriggerEventList.Select(x=>x.TriggerEventId).OrderBy(x=>x).ToList();
            int index = idList.IndexOf(CheatTriggerEventId);
            CheatTriggerEventId = index + 1 < idList.Count ? idList[index + 1] : 0;
        }
        #endregion
    }
}
