using UnityEngine;

/// <summary>
/// The recording timer of a reconnaissance, enabled by its step. While the level is recording its
/// GUIText shows how long the target has been filmed (mm:ss); otherwise the text is hidden.
/// </summary>
public class GUITimeRec : MonoBehaviour
{
    private float recordedTime;

    void Update()
    {
        GUIText label = GetComponent<GUIText>();
        label.enabled = Level.ActiveLevel.Recording;
        if (!label.enabled)
        {
            return;
        }

        recordedTime += Time.deltaTime;
        int min = Mathf.FloorToInt(recordedTime / 60);
        label.text = string.Format("{0:00}:{1:00}", min, Mathf.FloorToInt(recordedTime - min * 60));
    }
}
