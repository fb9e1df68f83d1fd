// Stand-in for the UniRate app-rating plug-in: UniRate, whose events report the user's answer to the rating prompt.
using System;
using UnityEngine;

public class UniRate : MonoBehaviour
{
    public event Action OnUserAttemptToRate;
    public event Action OnUserDeclinedToRate;
    public event Action OnUserWantReminderToRate;

    /// <summary>Host only: the user chose to rate the app.</summary>
    public void RaiseUserAttemptToRate()
    {
        if (OnUserAttemptToRate != null) OnUserAttemptToRate();
    }

    /// <summary>Host only: the user declined to rate the app.</summary>
    public void RaiseUserDeclinedToRate()
    {
        if (OnUserDeclinedToRate != null) OnUserDeclinedToRate();
    }

    /// <summary>Host only: the user asked to be reminded later.</summary>
    public void RaiseUserWantReminderToRate()
    {
        if (OnUserWantReminderToRate != null) OnUserWantReminderToRate();
    }
}
