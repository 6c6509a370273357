/*
 * Serializable angle bounds, defaulting to symmetric ±90 horizontal and ±50 vertical ranges.
 */
using System;

[Serializable]
public sealed class WeaponMoveLimits
{
	public float MinHorizAngle = -90f;
	public float MaxHorizAngle = 90f;
	public float MinVerticalAngle = -50f;
	public float MaxVerticalAngle = 50f;
}
