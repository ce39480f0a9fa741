/*
 * One level of a player skill, keyed by PlayerSkillId and Level, with a float Amount and an
 * upgrade cost as currency type and amount.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class PlayerSkillLevel
	{
		public PlayerSkillLevel()
		{
		}

		public int PlayerSkillLevelId { get; set;}
		public int PlayerSkillId { get; set;}
		public int Level { get; set;}
		public float Amount { get; set;}
		public string UpgradeCurrencyType { get; set;}
		public int UpgradeCurrencyAmount { get; set;}
	}
}
