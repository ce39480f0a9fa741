/*
 * Maps a TagGroup number, the same kind of int as Recipe.TagGroup, to three tag ids.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class TagGroupConfig
	{
		public TagGroupConfig()
		{
		}

		public int TagGroup { get; set;}
		public int TagId1 { get; set;}
		public int TagId2 { get; set;}
		public int TagId3 { get; set;}
	}
}
