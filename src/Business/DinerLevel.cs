/*
 * A diner level row: the level number and its NormalGachaEnergy value.
 */
namespace QUARENEX.Business
{
	public class DinerLevel
	{
		public DinerLevel()
		{
		}

		public int Level { get; set;}
		public int NormalGachaEnergy { get; set;}
	}
}
