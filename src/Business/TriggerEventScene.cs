/*
 * Scene row for a trigger event, with a scene type, map type and scene item. TriggerEventSceneType
 * lists an intro, a yes and a no transition, and four result scenes.
 */
using System.Reflection.Emit; 
using System.Linq.Expressions; 

namespace QUARENEX.Business
{
	public class TriggerEventScene
	{
		public TriggerEventScene()
		{
		}

		public int TriggerEventSceneId { get; set;}
		public int TriggerEventId { get; set;}
		public string SceneType { get; set;}
		public string MapType { get; set;}
		public string SceneItem { get; set;}
	}

	/// <summary>
	/// Each result name is a TriggerEventOptionType value with a Result prefix.
	/// </summary>
	public class TriggerEventSceneType
	{
		public const string Intro = "Intro";
		public const string TransitionYes = "TransitionYes";
		public const string TransitionNo = "TransitionNo";
		public const string ResultYes1 = "ResultYes1";
		public const string ResultYes2 = "ResultYes2";
		public const string ResultYesReward = "ResultYesReward";
		public const string ResultNo = "ResultNo";
	}
}
