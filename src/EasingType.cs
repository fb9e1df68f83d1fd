/// <summary>
/// Shape of an easing curve: a quarter sine wave, or the fourth power of the step.
/// </summary>
public enum EasingType
{
    Sine,
    Quartic
}
