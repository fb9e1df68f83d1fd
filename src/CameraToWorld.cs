/*
 * Publishes this camera's camera-to-world matrix to every shader, once per frame.
 */
using UnityEngine;

public class CameraToWorld : MonoBehaviour
{
    void LateUpdate()
    {
        Shader.SetGlobalMatrix("_Camera2World", GetComponent<Camera>().cameraToWorldMatrix);
    }
}
