/// <summary>
/// Position of the landing gear, or of swing wings: up, down, or moving to either.
/// </summary>
public enum eGearState
{
    UP,
    DOWN,
    TOUP,
    TODOWN
}
