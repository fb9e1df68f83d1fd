/*
 * Serializable record pairing a weapon object with starting X and Z.
 */
using System;
using UnityEngine;

[Serializable]
public class MngWeaponMove
{
	public GameObject WeaponMove;

	public float initialX;

	public float initialZ;
}
