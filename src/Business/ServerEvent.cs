/*
 * Record of a server event id with an int festival type, plus named event id constants.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class ServerEvent
	{
		public ServerEvent()
		{
		}

		public int EventId { get; set;}
		public int FestivalType { get; set;}
	}
		
	/// <summary>
	/// Also the name of int properties on Recipe, ShopGacha and other records, which are plain ints
	/// not bound to these constants.
	/// </summary>
	public class EventId
	{
		public const int Pastry = 1;
		public const int Spooky = 2;
		public const int Autumn = 3;
		public const int Frosty = 4;
		public const int Fortune = 5;
		public const int Cupid = 6;
		public const int Magical = 7;
		public const int Bunny = 8;
		public const int Jewel = 9;
		public const int WcDiner = 10;
	}
}
