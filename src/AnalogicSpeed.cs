/*
 * Rotates a needle about its local Z axis to show the active state's speed. A coroutine polls the
 * speed every 0.2 seconds and divides it by 0.514444, and Update eases toward that value. The dial
 * is piecewise linear, and each higher band packs more speed into each degree.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AnalogicSpeed : MonoBehaviour
{
    float currentSpeed;
    float speed;
    private void OnEnable()
    {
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
            if (StateManager.ActiveStateManager != null)
            {
                // If no state manager is active, the last polled speed is kept.
                speed = StateManager.ActiveStateManager.Speed / 0.514444f;
            }
            yield return new WaitForSeconds(0.2f); //every x second update
        }
    }

    private void Update()
    {
        // Mathf.Lerp clamps its factor, so a frame longer than 0.2 seconds jumps straight to the
        // target.
        currentSpeed = Mathf.Lerp(currentSpeed, speed, Time.deltaTime * 5);
        if (currentSpeed <= 20) {
            transform.localEulerAngles =
                new Vector3(
                    transform.localEulerAngles.x,
                    transform.localEulerAngles.y,
                    0);
        }
        else if (currentSpeed > 20 && currentSpeed <=180 ) {
            // The bands join without gaps: 180 maps to 90, 500 to 180 and 1400 to 315; e.g. 340
            // gives 90 + 0.28125 * 160 = 135.
            transform.localEulerAngles = 
                new Vector3(
                    transform.localEulerAngles.x,
                    transform.localEulerAngles.y,
                    0.5625f * (currentSpeed - 20));
        }
        else if (currentSpeed > 180 && currentSpeed <= 500)
        {
            transform.localEulerAngles =
                new Vector3(
                    transform.localEulerAngles.x,
                    transform.localEulerAngles.y,
                    90 + 0.28125f * (currentSpeed - 180));
        }
        else if (currentSpeed > 500 && currentSpeed <= 1400)
        {
            transform.localEulerAngles =
                new Vector3(
                    transform.localEulerAngles.x,
                    transform.localEulerAngles.y,
                    180 + 0.15f * (currentSpeed - 500));
        }
        else
        {
            // Anything above 1400, and NaN because it fails every earlier test, pins the needle at
            // -35 degrees.
            transform.localEulerAngles =
                new Vector3(
                    transform.localEulerAngles.x,
                    transform.localEulerAngles.y,
                    -35);
        }
    }
}
