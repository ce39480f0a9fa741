/*
 * Starter pack node pointing at a StoreProductId, with an auto popup flag.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class StarterPackConfig
	{
		public StarterPackConfig()
		{
		}

		public int StarterPackConfigId { get; set;}
		public int StoreProductId { get; set;}
		/// <summary>
		/// Two next-config ids, one under Yes and one under No, let rows chain into a branching
		/// sequence.
		/// </summary>
		public int YesNextStarterPackConfigId { get; set;}
		public int NoNextStarterPackConfigId { get; set;}
		public bool AutoPopup { get; set;}
	}
}
