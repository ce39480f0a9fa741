/*
 * A first-open record: a StatsType key and whether it was Opened.
 */
namespace QUARENEX.Business
{
	public class UserFirstOpen
	{
		public UserFirstOpen()
		{
		}

		public string StatsType { get; set;}
		public bool Opened { get; set;}
	}
}
