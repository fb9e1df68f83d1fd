/*
 * Rotates this object about its local Z axis to show the active state's altitude. A coroutine
 * polls and rescales the value every 0.2 seconds, and Update eases the displayed value toward it
 * each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AnalogicAlt : MonoBehaviour
{
    public bool mode100;
    float currentAltitude;
    float altitude;
    private void OnEnable()
    {
        // The coroutine is started and stopped by name, so both strings must match the method name
        // exactly.
        StartCoroutine("updateValue");
    }

    private void OnDisable()
    {
        StopCoroutine("updateValue");
    }


    IEnumerator updateValue()
    {
        while (true)
        {
            if(StateManager.ActiveStateManager != null) { 
            altitude = StateManager.ActiveStateManager.Altitude / 0.3048f;
            }
            yield return new WaitForSeconds(0.2f); //every x second update
        }
    }

    private void Update()
    {
        currentAltitude = Mathf.Lerp(currentAltitude, altitude, Time.deltaTime * 5);
        if (mode100)
        {
            // At 36 degrees per 100 units, one full turn covers 1000; e.g. 250 gives 90 degrees.
            transform.localEulerAngles = new Vector3(
                transform.localEulerAngles.x,
                transform.localEulerAngles.y,
                currentAltitude / 100 * 36);
        }

        else {
            transform.localEulerAngles = new Vector3(
                    transform.localEulerAngles.x,
                    transform.localEulerAngles.y,
                    currentAltitude / 1000 * 36);
        }

    }
}
