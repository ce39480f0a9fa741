/*
 * Localized notification text row, keyed by a ScheduleNotificationType string, with one string per
 * language suffix.
 */
using UnityEngine;

namespace QUARENEX.Business
{
	public class ScheduleNotificationText
	{
		public ScheduleNotificationText()
		{
		}

		public int ScheduleNotificationTextId { get; set;}
		/// <summary>
		/// Nothing here makes the type unique, so several rows can share one type.
		/// </summary>
		public string ScheduleNotificationType { get; set;}
		public string TextEN { get; set;}
		public string TextZHTW { get; set;}
		public string TextZHCN { get; set;}
		public string TextJP { get; set;}
		public string TextKR { get; set;}
		public string TextFR { get; set;}
		public string TextTH { get; set;}
	}

	/// <summary>
	/// Each constant's value equals its own identifier, so a stored value reads the same as the
	/// constant name.
	/// </summary>
	public class ScheduleNotificationType
	{
		public const string NoPetRandom = "NoPetRandom";
		public const string Random = "Random";
		public const string ShopRefresh = "ShopRefresh";
		public const string EmptyCookSpot = "EmptyCookSpot";
		public const string CookSpotFinish = "CookSpotFinish";
		public const string EventPackOneDayLeft = "EventPackOneDayLeft";
		public const string EventOneDayLeft = "EventOneDayLeft";
		public const string DailyBonusReady = "DailyBonusReady";
	}
}
