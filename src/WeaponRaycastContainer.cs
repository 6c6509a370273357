/*
 * Registry that maps integer ids to WeaponRaycast instances for registration, removal and lookup.
 */
using System.Collections.Generic;

public class WeaponRaycastContainer
{
	private Dictionary<int, WeaponRaycast> weaponRaycasts = new Dictionary<int, WeaponRaycast>();
	public void RegisterWeaponRaycast(int id, WeaponRaycast weaponRaycast)
	{
		// Throws if the id is already registered.
		weaponRaycasts.Add(id, weaponRaycast);
	}
	public void UnregisterWeaponRaycast(int id)
	{
		weaponRaycasts.Remove(id);
	}
	public WeaponRaycast GetWeaponRaycast(int id)
	{
		// Throws KeyNotFoundException for unregistered ids.
		return weaponRaycasts[id];
	}
}
