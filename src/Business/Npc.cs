/*
 * Record of an NPC id and the diner level that unlocks it, with the known ids as int constants.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class Npc
	{
		public Npc()
		{
		}

		public int NpcId { get; set;}
		public int UnlockDinerLevel { get; set;}
	}

	public class NpcId
	{
		public const int MasterChef = 1;
		public const int Reporter = 2;
		public const int ShopKeeper = 3;
		public const int CharityGirl = 4;
	}
}
