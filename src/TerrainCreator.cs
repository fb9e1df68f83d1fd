using UnityEngine;

/// <summary>
/// Only the type of TerrainPart's m_TerrainCreator field, which nothing reads or sets: it has no
/// members.
/// </summary>
public class TerrainCreator : MonoBehaviour
{
}
