/*
 * When the main GUI starts, it applies the music volume once.
 */
#define DEBUGMESSAGE

using System;
using UnityEngine;

using Random = System.Random;

public class GUIMain : MonoBehaviour
{
    private void Start()
    {
        Master.SetMusicVolume();
    }
}
