/*
 * Builds colon-joined design event names and sends them to GameAnalytics. The nested Events
 * classes hold the segment constants.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GameAnalyticsSDK;

public class RAnalytics : MonoBehaviour
{

	// ##############################

	public bool 					showDebug = true;

	// ##############################

	public class Events
	{
		public class PopupNoAd
		{
			/// <summary>
			/// EVENT_NAME fills typeEvent, and the other constants fill eventName.
			/// </summary>
			public const string EVENT_NAME 	= "POPUPNOADS";
			public const string VIEW 		= "View";
			public const string SHOP 		= "Shop";
			public const string NO_THANKS 	= "NoThanks";
		}

		public class Ad
		{
			public const string EVENT_NAME	= "AD";
			public const string DISPLAYED	= "Displayed";
			public const string NOT_AVAILABLE	= "NotAvailable";
			public const string ERROR			= "Error";
		}
	}

	// ##############################

	public static void DesignEvents(string typeEvent, string eventName, string param1 = null, string param2 = null, string param3 = null)
	{
		string analyticNameEvent = typeEvent + ":" + eventName;

		// Only null is skipped, so later parameters still append. For example, Ad.EVENT_NAME,
		// DISPLAYED, null, "X" gives "AD:Displayed:X". An empty string adds an empty segment.
		if(param1 != null)
		{
			analyticNameEvent = analyticNameEvent + ":" + param1;
		}
		if (param2 != null)
		{
			analyticNameEvent = analyticNameEvent + ":" + param2;
		}
		if (param3 != null)
		{
			analyticNameEvent = analyticNameEvent + ":" + param3;
		}

		GameAnalytics.NewDesignEvent(analyticNameEvent);
	}
}
