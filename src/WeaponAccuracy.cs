/*
 * Serializable set of float settings for weapon inaccuracy from movement, gun rotation and
 * repeated fire, holding data only with no logic of its own.
 */
using System;

[Serializable]
public sealed class WeaponAccuracy
{
	public float BaseInAccuracyDegrees;
	public float MovementInAccuracyDegrees;
	/// <summary>
	/// The minimum and maximum speed thresholds both default to 3, so by default they coincide.
	/// </summary>
	public float MovementMaxThresholdSpeed = 3f;
	public float MovementMinThresholdSpeed = 3f;
	public float MovementInAccuracyDecayTime = 1f;
	public float MovementInAccuracyRecoveryTime = 0.5f;
	public float GunRotationThresholdSlow;
	public float SlowRotationInAccuracyDecayTime;
	public float QuickRotationInAccuracyDecayTime;
	public float RepeatFireInAccuracyDecayTime = 1f;
	public float RepeatFireInAccuracyRecoveryTime = 0.5f;
	public float RepeatFireInAccuracyTotalDegrees;
	public float FireInstantAccuracyDecayDegrees;
}
