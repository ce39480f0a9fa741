/*
 * The player's level in one skill and an IsNew flag; the skill row and its current and next level
 * rows are attached separately.
 */
namespace QUARENEX.Business
{
	public class UserPlayerSkill
	{
		public UserPlayerSkill()
		{
		}

		public int PlayerSkillId { get; set;}
		public int Level { get; set;}
		public bool IsNew { get; set;}

		// not saved: filled by UserService
		public PlayerSkill PlayerSkill { get; set;}
		public PlayerSkillLevel CurrentPlayerSkillLevel { get; set;}
		public PlayerSkillLevel NextPlayerSkillLevel { get; set;}
	}
}
