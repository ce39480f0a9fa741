/*
 * A buff row: id, a float amount and two icon names.
 */
namespace QUARENEX.Business
{
	public class Buff
	{
		public Buff()
		{
		}

		public int BuffId { get; set;}
		public float Amount { get; set;}
		public string Icon { get; set;}
		public string BigIcon { get; set;}
	}
}
