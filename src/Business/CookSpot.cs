/*
 * An empty row type with no properties beyond its constructor.
 */
namespace QUARENEX.Business
{
	public class CookSpot
	{
		public CookSpot()
		{
		}
	}
}
