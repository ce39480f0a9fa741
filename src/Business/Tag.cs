/*
 * Tag record with an int id, a TagType string and an icon. TagId and TagType hold the known values
 * as constants.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 

namespace QUARENEX.Business
{
	public class Tag
	{
		public Tag()
		{
		}

		public int TagId { get; set;}
		public string TagType { get; set;}
		public string Icon { get; set;}
	}

	public class TagId
	{
		/// <summary>
		/// Ids fall into two blocks: 101–113 are named after places and 201–207 after food kinds.
		/// TagType has two values, Region and Ingredient.
		/// </summary>
		public const int America = 101;
		public const int Chinese = 102;
		public const int France = 103;
		public const int Germany = 104;
		public const int Global = 105;
		public const int Greece = 106;
		public const int Italy = 107;
		public const int Japan = 108;
		public const int Korea = 109;
		public const int Mexico = 110;
		public const int SEA = 111;
		public const int Spain = 112;
		public const int UK = 113;
		public const int Meat = 201;
		public const int Seafood = 202;
		public const int Vege = 203;
		public const int Fruit = 204;
		public const int DairyEgg = 205;
		public const int SpiceSauce = 206;
		public const int FlourGrain = 207;
	}

	public class TagType
	{
		public const string Region = "Region";
		public const string Ingredient = "Ingredient";
	}
}
