using UnityEngine;

/// <summary>
/// The throttle slider. Its knob follows the aircraft's throttle from the bottom (0) to the top (1)
/// of the slider. Like GUITextureGear, its GUITextures fade in while the throttle moves or
/// ForceShow is set, and back to faint otherwise.
/// </summary>
public class GUIThrottleSlider : MonoBehaviour
{
    public bool ForceShow;
    public Transform Knob;
    public float TimeIn = 0.1f;
    public float TimeOut = 0.4f;
    public float CurrentAlpha = 0.1f;

    private float lastPotenza;

    void Update()
    {
        float potenza = Level.ActiveLevel.ActiveAircraft.Potenza;
        Knob.localPosition = new Vector3(Knob.localPosition.x, potenza - 0.5f, Knob.localPosition.z);

        if (ForceShow)
        {
            CurrentAlpha = 1f;
        }
        else
        {
            float targetAlpha = (potenza != lastPotenza) ? 1f : 0.1f;
            float time = (targetAlpha > CurrentAlpha) ? TimeIn : TimeOut;
            CurrentAlpha = Mathf.Lerp(CurrentAlpha, targetAlpha, Time.deltaTime / time);
        }
        lastPotenza = potenza;

        foreach (GUITexture texture in GetComponentsInChildren<GUITexture>())
        {
            Color col = texture.color;
            col.a = CurrentAlpha;
            texture.color = col;
        }
    }
}
