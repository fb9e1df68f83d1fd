using UnityEngine;

/// <summary>
/// The points panel of the dogfight levels, which GUIManager shows in place of the map button.
/// </summary>
public class DogFightPointsUpdater : MonoBehaviour
{
}
