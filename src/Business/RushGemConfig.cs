/*
 * Row pairing a remaining-time value with seconds per gem, under a RushGemId.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class RushGemConfig
	{
		public RushGemConfig()
		{
		}

		public int RushGemId { get; set;}
		public int RemainTime { get; set;}
		public int SecondPerGem { get; set;}
	}
}
