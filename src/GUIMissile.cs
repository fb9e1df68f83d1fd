/*
 * Once a second while the object is enabled, looks for objects tagged EnemyMissile; if any exist
 * it shows its renderer and plays the active aircraft's missile alarm, otherwise it hides the
 * renderer and stops the alarm.
 */
using UnityEngine;
using System.Collections;

///<summary>
///GAME CLASS
/// - Displays a message and activates a sound whever enemy missiles are aproaching.
///</summary>
public class GUIMissile : MonoBehaviour {

    void OnEnable()
    {
        // Started by name so OnDisable can stop it by the same name; each enable starts a fresh
        // loop.
        StartCoroutine("compute");
    }

    void OnDisable()
    {
        StopCoroutine("compute");
    }

    IEnumerator compute()
    {
        while (true)
        {
            GameObject[] enemyMissiles = GameObject.FindGameObjectsWithTag("EnemyMissile");

            if (enemyMissiles.Length > 0)
            {
                GetComponent<Renderer>().enabled = true;

                if (!Level.ActiveLevel.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>().isPlaying)
                {
                    Level.ActiveLevel.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>().Play();
                }
            }
            else
            {
                GetComponent<Renderer>().enabled = false;
                if (Level.ActiveLevel.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>().isPlaying)
                {
                    Level.ActiveLevel.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>().Stop();
                }
            }

            // The one-second wait keeps the tag search off every frame.
            yield return new WaitForSeconds(1.0f);
        }
    }
}
