/*
 * Record for a magic powder effect with type, amount, icon and weight, plus the effect type
 * strings as constants.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class MagicPowderEffect
	{
		public MagicPowderEffect()
		{
		}

		public int MagicPowderEffectId { get; set;}
		/// <summary>
		/// Meant for a MagicPowderEffectType value, but any string is accepted.
		/// </summary>
		public string EffectType { get; set;}
		public float Amount { get; set;}
		public string Icon { get; set;}
		public float Weight { get; set;}
	}

	public class MagicPowderEffectType
	{
		public const string FVBuff = "FVBuff";
		public const string ShinyDish = "ShinyDish";
		public const string RefundIngredient = "RefundIngredient";
	}
}
