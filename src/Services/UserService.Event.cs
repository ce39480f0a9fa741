/*
 * Tracks the player's part in the running server event. The event, quest, challenge, pool and
 * reward tables are cached on first read; the running event is found by UserData.ServerEventId,
 * and its festival type picks the quest and the reward list. InitUserEventChallengeRecipe fills
 * the player's challenge slots from that quest and draws each slot's requirement, and
 * AssignEventChallengeRecipe and UpdateHasCompletedEventQuest record progress on those slots.
 * EarnEventPoint raises UserData.UserEventPoint, CheckCollectEventReward grants the rewards passed
 * since the in-memory CollectedEventPoint mark, and UpdateNextEventReward points
 * UserData.NextEventReward at the first reward past that mark.
 */
using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;
using Melsatra;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region ServerEvent
        [Preload]
        public List<ServerEvent> ServerEventList {
            get{
                if (_ServerEventList == null)
                    _ServerEventList = ServerEventDao.GetAll().ToList();

                return _ServerEventList;
            }
        }
        private List<ServerEvent> _ServerEventList;

        [Preload]
        public List<EventQuest> EventQuestList {
            get{
                if (_EventQuestList == null)
                    _EventQuestList = EventQuestDao.GetAll().ToList();

                return _EventQuestList;
            }
        }
        private List<EventQuest> _EventQuestList;

        public EventQuest GetEventQuest(int eventQuestId)
        {
            return EventQuestList.FirstOrDefault(x=>x.EventQuestId == eventQuestId);
        }

        [Preload]
        public List<EventChallengeRecipe> EventChallengeRecipeList {
            get{
                if (_EventChallengeRecipeList == null)
                    _EventChallengeRecipeList = EventChallengeRecipeDao.GetAll().ToList();

                return _EventChallengeRecipeList;
            }
        }
        private List<EventChallengeRecipe> _EventChallengeRecipeList;

        [Preload]
        public List<EventRecipePool> EventRecipePoolList {
            get{
                if (_EventRecipePoolList == null)
                    _EventRecipePoolList = EventRecipePoolDao.GetAll().ToList();

                return _EventRecipePoolList;
            }
        }
        private List<EventRecipePool> _EventRecipePoolList;

        [Preload]
        public List<EventTagPool> EventTagPoolList {
            get{
                if (_EventTagPoolList == null)
                    _EventTagPoolList = EventTagPoolDao.GetAll().ToList();

                return _EventTagPoolList;
            }
        }
        private List<EventTagPool> _EventTagPoolList;

        /// <summary>
        /// Sorted by RequireEventPoint ascending, and GetCurrentEventRewardList keeps that order.
        /// This lets UpdateNextEventReward take the first reward above the mark and
        /// CheckCollectEventReward take the highest granted one with Last.
        /// </summary>
        [Preload]
        public List<EventReward> EventRewardList {
            get{
                if (_EventRewardList == null)
                    _EventRewardList = EventRewardDao.GetAll().OrderBy(x=>x.RequireEventPoint).ToList();

                return _EventRewardList;
            }
        }
        private List<EventReward> _EventRewardList;

        /// <summary>
        /// The quest of the running event's festival with the highest UnlockDinerLevel the player
        /// has reached; null without a known event.
        /// </summary>
        private EventQuest GetCurrentEventQuest()
        {
            ServerEvent serverEvent = ServerEventList.FirstOrDefault(x=>x.EventId == UserData.ServerEventId);
            if (serverEvent == null)
                return null;

            // Example: festival quests unlocking at 1, 5 and 10 with diner level 7 leave 1 and 5,
            // and the descending order picks 5. A diner level below every UnlockDinerLevel gives
            // null.
            return EventQuestList.Where(x=>x.FestivalType == serverEvent.FestivalType && x.UnlockDinerLevel <= UserData.DinerLevel).OrderByDescending(x=>x.UnlockDinerLevel).FirstOrDefault();
        }
        #endregion

        #region UserEventChallengeRecipe
        [Preload]
        public List<UserEventChallengeRecipe> UserEventChallengeRecipeList {
            get{
                if (_UserEventChallengeRecipeList == null)
                {
                    // Sorted by Slot only on load; rows added later by
                    // InitUserEventChallengeRecipe are appended at the end.
                    _UserEventChallengeRecipeList = UserEventChallengeRecipeDao.GetAll().OrderBy(x=>x.Slot).ToList();
                    foreach (UserEventChallengeRecipe userEventChallengeRecipe in _UserEventChallengeRecipeList)
                    {
                        // Links each row to its challenge from the cached list, so one challenge
                        // is always the same instance; InitUserEventChallengeRecipe relies on that
                        // when it compares by reference.
                        userEventChallengeRecipe.EventChallengeRecipe = EventChallengeRecipeList.FirstOrDefault(x=>x.EventChallengeRecipeId == userEventChallengeRecipe.EventChallengeRecipeId);
                    }
                }

                return _UserEventChallengeRecipeList;
            }
        }
        private List<UserEventChallengeRecipe> _UserEventChallengeRecipeList;

        /// <summary>
        /// Gives every slot of the current event quest a row holding that slot's challenge with a
        /// newly drawn requirement; a row already on that challenge is kept, rows of slots the
        /// quest lacks are emptied. Also sets UserData.NextEventReward.
        /// </summary>
        public void InitUserEventChallengeRecipe()
        {
            EventQuest eventQuest = GetCurrentEventQuest();
            // With no quest the list is empty, so every existing slot is compared against null and
            // emptied.
            List<EventChallengeRecipe> challengeList = eventQuest == null ? new List<EventChallengeRecipe>() : EventChallengeRecipeList.Where(x=>x.EventQuestId == eventQuest.EventQuestId).ToList();
            // The union holds each slot of the quest and each slot the player already has, once
            // each. ToList is needed because the loop adds to UserEventChallengeRecipeList, and
            // enumerating the deferred union while that list grows would throw.
            foreach (int slot in challengeList.Select(x=>x.Slot).Union(UserEventChallengeRecipeList.Select(x=>x.Slot)).ToList())
            {
                EventChallengeRecipe challenge = challengeList.FirstOrDefault(x=>x.Slot == slot);
                UserEventChallengeRecipe userEventChallengeRecipe = UserEventChallengeRecipeList.FirstOrDefault(x=>x.Slot == slot);
                // A slot without a row can only come from the quest, so the challenge here is not
                // null.
                if (userEventChallengeRecipe == null)
                {
                    userEventChallengeRecipe = new UserEventChallengeRecipe { Slot = slot };
                    DrawEventChallengeRecipe(userEventChallengeRecipe, challenge);
                    UserEventChallengeRecipeDao.Create(userEventChallengeRecipe);
                    UserEventChallengeRecipeList.Add(userEventChallengeRecipe);
                }
                else if (userEventChallengeRecipe.EventChallengeRecipe != challenge)
                {
                    // The inequality compares references, which works because both sides come from
                    // the cached EventChallengeRecipeList. A row whose stored id matched no
                    // challenge has a null link, so on a slot the quest also lacks it is left as
                    // is.
                    DrawEventChallengeRecipe(userEventChallengeRecipe, challenge);
                    UserEventChallengeRecipeDao.Save(userEventChallengeRecipe);
                }
            }
            // Runs even when no slot changed, so NextEventReward also follows a change of
            // ServerEventId.
            UpdateNextEventReward();
        }

        /// <summary>
        /// The requirement by challenge type: a tag from the event tag pool (Region tags for
        /// EventRegionDish, the others for EventIngredientDish), an event recipe (EventDish) or a
        /// pool recipe (EventPoolDish) of the challenge's tool, unlocked at the diner level.
        /// </summary>
        private void DrawEventChallengeRecipe(UserEventChallengeRecipe userEventChallengeRecipe, EventChallengeRecipe challenge)
        {
            // Every field is reset first, so a redraw never keeps the previous tag, recipe, shine
            // or completion.
            userEventChallengeRecipe.EventChallengeRecipe = challenge;
            userEventChallengeRecipe.EventChallengeRecipeId = challenge == null ? 0 : challenge.EventChallengeRecipeId;
            userEventChallengeRecipe.ToolType = challenge == null ? string.Empty : challenge.ToolType;
            userEventChallengeRecipe.TagId = 0;
            userEventChallengeRecipe.RecipeId = 0;
            userEventChallengeRecipe.Shiny = false;
            if (challenge == null)
            {
                userEventChallengeRecipe.Completed = false;
                return;
            }

            // An empty or null ToolType on the challenge accepts recipes of any tool.
            bool anyTool = string.IsNullOrEmpty(challenge.ToolType);
            switch (challenge.ChefChallengeType)
            {
                case "EventRegionDish":
                case "EventIngredientDish":
                    // The equality keeps Region tags for EventRegionDish and non-Region tags for
                    // EventIngredientDish. OrderBy evaluates SecureRandom.value once per element,
                    // so the first id is a draw among the matches; with no match FirstOrDefault
                    // gives 0.
                    userEventChallengeRecipe.TagId = EventTagPoolList.Where(x=>x.UnlockDinerLevel <= UserData.DinerLevel && (GetTag(x.TagId).TagType == "Region") == (challenge.ChefChallengeType == "EventRegionDish")).OrderBy(x=>SecureRandom.value).Select(x=>x.TagId).FirstOrDefault();
                    break;
                case "EventDish":
                    // Draws from every recipe of the running event that the diner level has
                    // unlocked; the pool case below uses EventRecipePoolList and reads the tool
                    // from the recipe row.
                    userEventChallengeRecipe.RecipeId = RecipeDict.Values.Where(x=>x.EventId == UserData.ServerEventId && x.UnlockDinerLevel <= UserData.DinerLevel && (anyTool || x.ToolType == challenge.ToolType)).OrderBy(x=>SecureRandom.value).Select(x=>x.RecipeId).FirstOrDefault();
                    break;
                case "EventPoolDish":
                    userEventChallengeRecipe.RecipeId = EventRecipePoolList.Where(x=>x.EventId == UserData.ServerEventId && x.UnlockDinerLevel <= UserData.DinerLevel && (anyTool || GetRecipe(x.RecipeId).ToolType == challenge.ToolType)).OrderBy(x=>SecureRandom.value).Select(x=>x.RecipeId).FirstOrDefault();
                    break;
            }
            // An unknown ChefChallengeType reaches here with TagId and RecipeId both 0.
            userEventChallengeRecipe.Completed = false;
        }

        /// <summary>
        /// The slot is completed with that recipe (shiny under the force-shiny cheat).
        /// </summary>
        public void AssignEventChallengeRecipe(UserEventChallengeRecipe userEventChallengeRecipe, UserRecipe userRecipe)
        {
            // RecipeId is replaced by the cooked recipe, while TagId stays as drawn.
            userEventChallengeRecipe.RecipeId = userRecipe.RecipeId;
            userEventChallengeRecipe.Shiny = CheatForceShiny;
            userEventChallengeRecipe.Completed = true;
            UserEventChallengeRecipeDao.Save(userEventChallengeRecipe);
        }

        public void UpdateHasCompletedEventQuest()
        {
            // Slots with no linked challenge are left out. Two linked and completed slots plus one
            // emptied slot give true, and no linked slots at all give false.
            List<UserEventChallengeRecipe> slotList = UserEventChallengeRecipeList.Where(x=>x.EventChallengeRecipe != null).ToList();
            UserData.HasCompletedEventQuest = slotList.Count > 0 && slotList.All(x=>x.Completed);
            UserDataDao.Save(UserData);
        }
        #endregion

        #region EventReward
        /// <summary>
        /// Points up to which the event rewards were collected. Not saved: at load every reward the
        /// saved points reach counts as collected, since CheckCollectEventReward runs right after
        /// the points are earned (EarnEventPoint fixes the start value before adding).
        /// </summary>
        private int CollectedEventPoint {
            get{
                if (_CollectedEventPoint < 0)
                    _CollectedEventPoint = UserData.UserEventPoint;

                return _CollectedEventPoint;
            }
            set{
                _CollectedEventPoint = value;
            }
        }
        /// <summary>
        /// -1 means the mark has not been read yet; the getter replaces it with the saved points on
        /// first read.
        /// </summary>
        private int _CollectedEventPoint = -1;

        public void EarnEventPoint(int amount)
        {
            // The self-assignment forces that first read before the points grow. Example: with
            // saved points 100, a first earn of 20 pins the mark at 100 and raises the points to
            // 120, so a reward at 110 can still be collected. Read after the addition, the mark
            // would be 120 and that reward would be skipped.
            CollectedEventPoint = CollectedEventPoint;
            UserData.UserEventPoint += amount;
            UserDataDao.Save(UserData);
            UpdateNextEventReward();
        }

        /// <summary>
        /// The running festival's rewards ordered by points; UserData.NextEventReward is the first
        /// one not collected yet (null when all are, or without an event).
        /// </summary>
        private List<EventReward> GetCurrentEventRewardList()
        {
            ServerEvent serverEvent = ServerEventList.FirstOrDefault(x=>x.EventId == UserData.ServerEventId);
            return serverEvent == null ? new List<EventReward>() : EventRewardList.Where(x=>x.FestivalType == serverEvent.FestivalType).ToList();
        }

        private void UpdateNextEventReward()
        {
            // Example: rewards at 50, 100 and 200 with the mark at 100 give the reward at 200; a
            // mark at or past 200 gives null.
            UserData.NextEventReward = GetCurrentEventRewardList().FirstOrDefault(x=>x.RequireEventPoint > CollectedEventPoint);
        }

        /// <summary>
        /// Grants every reward reached by the points and not collected yet, and returns them.
        /// </summary>
        public List<EventReward> CheckCollectEventReward()
        {
            // Takes the rewards in the range (mark, points]. Example: mark 100, points 250 and
            // rewards at 50, 100, 200 and 300 give only the reward at 200.
            List<EventReward> result = GetCurrentEventRewardList().Where(x=>x.RequireEventPoint > CollectedEventPoint && x.RequireEventPoint <= UserData.UserEventPoint).ToList();
            foreach (EventReward eventReward in result)
            {
                EarnRewardGroup(eventReward.RewardGroup);
            }
            if (result.Count > 0)
                CollectedEventPoint = result.Last().RequireEventPoint;
            UpdateNextEventReward();
            return result;
        }
        #endregion
    }
}
