/*
 * Reports each outcome of a UniRate rating prompt on the same GameObject as two POPUPRATE
 * analytics events: a shared Prompt event, then the specific outcome.
 */
using UnityEngine;

public class UnirateHandler : MonoBehaviour {
	public UnirateHandler(){}

	void Awake () {
		UniRate ratescript = GetComponent<UniRate>();
		// With no UniRate attached, nothing is subscribed.
		if(ratescript == null)
			return;
		ratescript.OnUserAttemptToRate += () => {
			RAnalytics.DesignEvents("POPUPRATE","Prompt");
			RAnalytics.DesignEvents("POPUPRATE","AttemptToRate");
		};
		ratescript.OnUserDeclinedToRate += () => {
			RAnalytics.DesignEvents("POPUPRATE","Prompt");
			RAnalytics.DesignEvents("POPUPRATE","DeclinedToRate");
		};
		ratescript.OnUserWantReminderToRate += () => {
			RAnalytics.DesignEvents("POPUPRATE","Prompt");
			RAnalytics.DesignEvents("POPUPRATE","WantReminderToRate");
		};
	}
}
