using System;

/// <summary>
/// Standard easing curves of a step from 0 to 1: EaseIn starts slowly and ends fast, EaseOut is
/// its mirror, starting fast and ending slowly.
/// </summary>
public static class Easing
{
    public static float EaseIn(double linearStep, EasingType type)
    {
        if (type == EasingType.Sine)
        {
            return (float)(1.0 - Math.Cos(linearStep * Math.PI / 2.0));
        }
        return (float)Math.Pow(linearStep, 4.0);
    }

    public static float EaseOut(double linearStep, EasingType type)
    {
        return 1f - EaseIn(1.0 - linearStep, type);
    }
}
