namespace QUARENEX.Business
{
	public class CookSpot
	{
		public CookSpot()
		{
		}

		public int Spot { get; set;}
		public int UnlockDinerLevel { get; set;}
	}
}
