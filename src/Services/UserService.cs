/*
 * Cross-checks loaded game tables (event quests, starter packs, rewards and chef challenges) and
 * reports each inconsistency through Unity's Debug.LogWarning. Each public method is a standalone
 * pass: it reads the shared lookup collections and getters of this partial class and only logs, so
 * the methods can run in any order. Most checks compare unlock levels and ask whether the content
 * a quest or challenge needs is already unlocked at its diner level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUARENEX.Business;
using UnityEngine;

namespace QUARENEX.Services
{
	public partial class UserService
	{
		/// <summary>
		/// Runs four passes: dishes without a tool per festival, then per tool type, then pooled
		/// dishes per tool type, then tag-based region and ingredient dishes.
		/// </summary>
		public void CheckEventQuest()
		{
			// Distinct visits each festival type once, even when several events share it.
			foreach (int festivalType in ServerEventList.Select(x => x.FestivalType).Distinct())
			{
				// OrderBy plus FirstOrDefault picks the quest with the lowest
				// UnlockDinerLevel for this festival type, so only the earliest quest is checked
				// per festival.
				EventChallengeRecipe earliestQuest = EventChallengeRecipeList.Where(x => x.ChefChallengeType == "EventDish" && x.ToolType == string.Empty && (GetEventQuest(x.EventQuestId).FestivalType == festivalType)).OrderBy(x => GetEventQuest(x.EventQuestId).UnlockDinerLevel).FirstOrDefault();
				// Null means this festival has no EventDish quest without a tool, so there is
				// nothing to check.
				if (earliestQuest == null)
				{
					continue;
				}
				// Every event of the festival is measured against the level of that single
				// earliest quest.
				foreach (ServerEvent tempEvent in ServerEventList.Where(x => x.FestivalType == festivalType))
				{
					// !(a > b) means a <= b, so a recipe counts only if it belongs to the event
					// and unlocks at or before the quest's level. For example, with a quest level
					// of 10 and event recipes at 12 and 15, none count and a warning is logged.
					if (!RecipeDict.Values.Any(x => (x.EventId == tempEvent.EventId) && !(x.UnlockDinerLevel > GetEventQuest(earliestQuest.EventQuestId).UnlockDinerLevel)))
					{
						Debug.LogWarning("EventQuestId " + earliestQuest.EventQuestId + " Slot " + earliestQuest.Slot + " no EventDish found at level " + GetEventQuest(earliestQuest.EventQuestId).UnlockDinerLevel + " for event " + tempEvent.EventId);
					}
				}
			}

			// Tool types come from ToolDict, so a ToolType that appears only on quests is never
			// checked here.
			foreach (string toolType in ToolDict.Values.Select(x => x.ToolType).Distinct())
			{
				foreach (int festivalType in ServerEventList.Select(x => x.FestivalType).Distinct())
				{
					EventChallengeRecipe earliestQuest = EventChallengeRecipeList.Where(x => x.ChefChallengeType == "EventDish" && x.ToolType == toolType && (GetEventQuest(x.EventQuestId).FestivalType == festivalType)).OrderBy(x => GetEventQuest(x.EventQuestId).UnlockDinerLevel).FirstOrDefault();
					if (earliestQuest == null)
					{
						continue;
					}
					foreach (ServerEvent tempEvent in ServerEventList.Where(x => x.FestivalType == festivalType))
					{
						// This test matches any recipe of the event, whatever its tool type.
						if (!RecipeDict.Values.Any(x => (x.EventId == tempEvent.EventId) && !(x.UnlockDinerLevel > GetEventQuest(earliestQuest.EventQuestId).UnlockDinerLevel)))
						{
							Debug.LogWarning("EventQuestId " + earliestQuest.EventQuestId + " Slot " + earliestQuest.Slot + " ToolType " + toolType + " no EventDish found at level " + GetEventQuest(earliestQuest.EventQuestId).UnlockDinerLevel + " for event " + tempEvent.EventId);
						}
					}
				}
			}

			foreach (string toolType in ToolDict.Values.Select(x => x.ToolType).Distinct())
			{
				foreach (int festivalType in ServerEventList.Select(x => x.FestivalType).Distinct())
				{
					// Pooled quests are checked against EventRecipePoolList instead of RecipeDict.
					EventChallengeRecipe earliestQuest = EventChallengeRecipeList.Where(x => x.ChefChallengeType == "EventPoolDish" && x.ToolType == toolType && (GetEventQuest(x.EventQuestId).FestivalType == festivalType)).OrderBy(x => GetEventQuest(x.EventQuestId).UnlockDinerLevel).FirstOrDefault();
					if (earliestQuest == null)
					{
						continue;
					}
					foreach (ServerEvent tempEvent in ServerEventList.Where(x => x.FestivalType == festivalType))
					{
						// A pool entry counts when it has the same event, its recipe uses this
						// tool type, and the entry's own UnlockDinerLevel (not the recipe's) is at
						// or below the quest level.
						if (!EventRecipePoolList.Any(x => (x.EventId == tempEvent.EventId && GetRecipe(x.RecipeId).ToolType == toolType) && !(x.UnlockDinerLevel > GetEventQuest(earliestQuest.EventQuestId).UnlockDinerLevel)))
						{
							Debug.LogWarning("EventQuestId " + earliestQuest.EventQuestId + " Slot " + earliestQuest.Slot + " ToolType " + toolType + " no EventPoolDish found at level " + GetEventQuest(earliestQuest.EventQuestId).UnlockDinerLevel + " for event " + tempEvent.EventId);
						}
					}
				}
			}

			// The tag's TagType selects the region or ingredient branch. Every matching quest is
			// rechecked for each tag, so one quest can log once per tag.
			foreach (EventTagPool eventTag in EventTagPoolList)
			{
				if (GetTag(eventTag.TagId).TagType == "Region")
				{
					foreach (EventChallengeRecipe temp in EventChallengeRecipeList.Where(x => x.ChefChallengeType == "EventRegionDish"))
					{
						EventQuest tempQuest = GetEventQuest(temp.EventQuestId);

						// Lookups that fail are logged and skipped, because the checks below read
						// the quest's level.
						if (tempQuest == null)
						{
							Debug.LogWarning("EventQuestId " + temp.EventQuestId + " not found!");
							continue;
						}

						// A quest's tool must unlock no later than the quest itself.
						if (!string.IsNullOrEmpty(temp.ToolType) && GetTool(temp.ToolType).UnlockDinerLevel > tempQuest.UnlockDinerLevel)
						{
							Debug.LogWarning("EventQuestId " + tempQuest.EventQuestId + "Tool UnlockDinerLevel > EventQuest UnlockDinerLevel");
						}

						// This only warns. The check below then compares ToolType with the empty
						// string, so it accepts only recipes that also have no tool.
						if (temp.ToolType == string.Empty)
						{
							Debug.LogWarning("EventQuestId " + tempQuest.EventQuestId + " Slot " + temp.Slot + " " + GetOtherText("TagName", eventTag.TagId) + " EventRegionDish no ToolType");

						}
					
						// Warns only when the tag itself is unlocked by the quest's level. For
						// example, with the tag at level 20 and the quest at 15, the second
						// condition is false and no recipe is required.
						if (!UserRecipeDict.Values.Any(x => (x.Recipe.ToolType == temp.ToolType) && x.TagList.Any(y => y.TagId == eventTag.TagId) && !(x.Recipe.UnlockDinerLevel > tempQuest.UnlockDinerLevel)) 
							&& (eventTag.UnlockDinerLevel <= tempQuest.UnlockDinerLevel))
						{
							Debug.LogWarning("EventQuestId " + tempQuest.EventQuestId + " Slot " + temp.Slot + " " + GetOtherText("TagName", eventTag.TagId) + " EventRegionDish no recipe found");
						}
					}
				}
				else
				{
					foreach (EventChallengeRecipe temp in EventChallengeRecipeList.Where(x => x.ChefChallengeType == "EventIngredientDish"))
					{
						EventQuest tempQuest = GetEventQuest(temp.EventQuestId);

						if (tempQuest == null)
						{
							Debug.LogWarning("EventQuestId " + temp.EventQuestId + " not found!");
							continue;
						}

						if (!string.IsNullOrEmpty(temp.ToolType) && GetTool(temp.ToolType).UnlockDinerLevel > tempQuest.UnlockDinerLevel)
						{
							Debug.LogWarning("EventQuestId " + tempQuest.EventQuestId + "Tool UnlockDinerLevel > EventQuest UnlockDinerLevel");
						}

						// With no tool on the quest, any recipe that carries the tag counts,
						// whatever its tool.
						if (temp.ToolType == string.Empty)
						{

							if (!UserRecipeDict.Values.Any(x => x.TagList.Any(y => y.TagId == eventTag.TagId) && !(x.Recipe.UnlockDinerLevel > tempQuest.UnlockDinerLevel))
							    && (eventTag.UnlockDinerLevel <= tempQuest.UnlockDinerLevel))
							{
								
								Debug.LogWarning("EventQuestId " + tempQuest.EventQuestId + " Slot " + temp.Slot + " " + GetOtherText("TagName", eventTag.TagId) + " EventIngredientDish no recipe found");
								
							}
						}
						else
						{
							// With a tool, a recipe must match both the tool and the tag.
							if (!UserRecipeDict.Values.Any(x => (x.Recipe.ToolType == temp.ToolType) && x.TagList.Any(y => y.TagId == eventTag.TagId) && !(x.Recipe.UnlockDinerLevel > tempQuest.UnlockDinerLevel))
							    && (eventTag.UnlockDinerLevel <= tempQuest.UnlockDinerLevel))
							{
								Debug.LogWarning("EventQuestId " + tempQuest.EventQuestId + " Slot " + temp.Slot + " " + GetOtherText("TagName", eventTag.TagId) + " EventIngredientDish  no recipe found");
							}
						}
					}
				}
			}
		}

		public void CheckEventPack()
		{

			// Makes no checks and only logs.
			Debug.Log("Event Pack Checking currently disabled.");

		}

		/// <summary>
		/// A valid pack has either 4 rewards with exactly one Tool, Customization or Buff, or 5
		/// rewards with exactly two of them.
		/// </summary>
		public void CheckStarterPack()
		{
			foreach (StarterPackConfig tempStarterPack in StarterPackConfigDict.Values)
			{
				StoreProduct tempProduct = GetStoreProduct(tempStarterPack.StoreProductId);

				List<Reward> tempRewardList = GetRewardList(tempProduct.RewardGroup);

				// For example, 5 rewards with one Tool and one Buff give a count of 2 and pass.
				if (tempRewardList.Count == 5)
				{
					if (tempRewardList.Count(x=>x.RewardType == "Tool" || x.RewardType == "Customization" || x.RewardType == "Buff") != 2)
					{
						Debug.LogWarning("Starter Pack " + tempProduct.StoreProductId + " RewardGroup " + tempProduct.RewardGroup + " wrong reward count");

						// Goes to the next pack. The size check at the end cannot fire for 4 or 5
						// rewards, so each pack warns at most once.
						continue;
					}
				}

				if (tempRewardList.Count == 4)
				{
					if (tempRewardList.Count(x=>x.RewardType == "Tool" || x.RewardType == "Customization" || x.RewardType == "Buff") != 1)
					{
						Debug.LogWarning("Starter Pack " + tempProduct.StoreProductId + " RewardGroup " + tempProduct.RewardGroup + " wrong reward count");

						continue;
					}
				}

				// Catches every other size, including an empty reward list.
				if (tempRewardList.Count != 4 && tempRewardList.Count != 5)
				{
					Debug.LogWarning("Starter Pack " + tempProduct.StoreProductId + " RewardGroup " + tempProduct.RewardGroup + " wrong reward count");
				}
			}

		}

		public void CheckReward()
		{
			foreach (Reward tempReward in RewardList)
			{
				// Reward types not listed here pass without any check.
				switch (tempReward.RewardType)
				{
					case "Coin":
					case "Gem":
					case "Cash":
					case "MagicPowder":
						// Currencies have no reference to resolve and need only a positive amount.
						if (tempReward.RewardAmount <= 0)
						{
							Debug.LogWarning("RewardGroup " + tempReward.RewardGroup + " RewardType " + tempReward.RewardType + " wrong RewardAmount");
						}
						break;
					case "Tool":
						// Tool and Customization rewards check the reference only; their amount is
						// not checked.
						if (GetTool(tempReward.RewardReferenceId) == null)
						{
							Debug.LogWarning("RewardGroup " + tempReward.RewardGroup + " RewardType " + tempReward.RewardType + " wrong RewardReferenceId");
						}
						break;
					case "Customization":
						if (GetCustomization(tempReward.RewardReferenceId) == null)
						{
							Debug.LogWarning("RewardGroup " + tempReward.RewardGroup + " RewardType " + tempReward.RewardType + " wrong RewardReferenceId");
						}
						break;
					case "Ingredient":
						if (GetIngredient(tempReward.RewardReferenceId) == null || tempReward.RewardAmount <= 0)
						{
							Debug.LogWarning("RewardGroup " + tempReward.RewardGroup + " RewardType " + tempReward.RewardType + " wrong RewardReferenceId/RewardAmount");
						}
						break;
					case "Buff":
						// The warning text calls a Buff's RewardAmount its duration.
						if (GetBuff(tempReward.RewardReferenceId) == null || tempReward.RewardAmount <= 0)
						{
							Debug.LogWarning("RewardGroup " + tempReward.RewardGroup + " RewardType " + tempReward.RewardType + " wrong RewardReferenceId/RewardDuration");
						}
						break;

				}
			}
		}

		public void CheckChefChallenge()
		{
		    // Challenge types not listed in the switch pass unchecked.
		    foreach (ChefChallengeRecipe temp in ChefChallengeRecipeList)
		    {
		        switch (temp.ChefChallengeType)
		        {
		            case "NewDish":
		                // Needs a recipe that unlocks at exactly this level; recipes from earlier
		                // levels do not count.
		                if (!RecipeDict.Values.Any(x => x.UnlockDinerLevel == temp.DinerLevel))
		                {
		                    Debug.LogWarning("ChefChallengeRecipe DinerLevel " + temp.DinerLevel + " slot " + temp.Slot + " no NewDish at that level");
		                }
		                break;
		            case "SpecificDish":
		                var recipe = GetRecipe(temp.ReferenceId);
		                // Fails when the recipe cannot be found or unlocks after the challenge's
		                // level.
		                if (recipe == null ||
		                    recipe.UnlockDinerLevel > temp.DinerLevel)
		                {
		                    Debug.LogWarning("ChefChallengeRecipe DinerLevel " + temp.DinerLevel + " slot " + temp.Slot + " wrong SpecificDish level");
		                }
		                break;
		            case "Dish":
		                // An empty ToolType leaves the tool unchecked; a named tool must exist and
		                // unlock by the challenge level.
		                if (temp.ToolType != string.Empty)
		                {
		                    var tool = GetTool(temp.ToolType);
		                    if (tool == null || tool.UnlockDinerLevel > temp.DinerLevel)
		                    {
		                        Debug.LogWarning("ChefChallengeRecipe DinerLevel " + temp.DinerLevel + " slot " + temp.Slot + " wrong tool level");
		                    }
		                }

		                // A ReferenceId of 0 skips the check. Otherwise it is treated as a tag id,
		                // and some user recipe unlocked at or below the level must carry that tag.
		                if (temp.ReferenceId != 0 && 
		                    !UserRecipeDict.Values.Any(x => x.Recipe.UnlockDinerLevel <= temp.DinerLevel && x.TagList.Any(y => y.TagId == temp.ReferenceId)))
		                {
		                    Debug.LogWarning("ChefChallengeRecipe DinerLevel " + temp.DinerLevel + " slot " + temp.Slot + " wrong ingredient level");
		                }
		                break;
		        }
		    }
        }
    }
}
