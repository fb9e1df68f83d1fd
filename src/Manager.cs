/*
 * On Awake, stops the screen from sleeping, seeds Unity's random generator from the clock, applies
 * the music volume and spawns the selected level prefab.
 */
using System;
using UnityEngine;

public class Manager : MonoBehaviour
{
    public string testLevel = "Mission00";
    public string testAicraft = "F18";

    private void Awake()
    {
        // Minus one is Unity's SleepTimeout.NeverSleep value.
        Screen.sleepTimeout = -1;
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        Master.SetMusicVolume();
        Instantiate(Resources.Load(String.Format("Levels/{0}", Master.SelectedLevelName)));
    }
}
