/*
 * Serializable bundle of weapon visual and audio effect settings: muzzle flash prefabs and spawn
 * points, audio names for firing and impacts, and camera shake values.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class WeaponEffects
{
	public GameObject MuzzleFlashPrefab;
	public GameObject MuzzleFlashPrefab_E;
	public Transform MuzzleFlashLocation;
	public Transform SecondMuzzleFlashLocation;
	/// <summary>
	/// Each audio name defaults to a string looked up by numeric id when the object is constructed.
	/// </summary>
	public string AudioFire = StringDecoder.GetString(28923261);
	public string AudioImpactCube = StringDecoder.GetString(28923296);
	/// <summary>
	/// Uses the same id as the cube impact sound, 28923296.
	/// </summary>
	public string AudioImpactPlayerCube = StringDecoder.GetString(28923296);
	public string AudioImpactElectroplate = StringDecoder.GetString(28913371);
	public string AudioImpactFeedbackElectroplate = StringDecoder.GetString(28913406);
	public string AudioImpactMiss = StringDecoder.GetString(28913434);
	/// <summary>
	/// Uses the same id as the miss sound, 28913434.
	/// </summary>
	public string AudioImpactSelf = StringDecoder.GetString(28913434);
	public string AudioImpactFusionShield = StringDecoder.GetString(28913494);
	public string AudioProjectileTrail = StringDecoder.GetString(28913519);
	public float CameraShakeDuration;
	public float CameraShakeMag;
	public float SecondEffectDelay;
}
