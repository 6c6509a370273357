/*
 * Stores PlayerMachineSet values in a two-level map: target type first, then integer id. Only Put
 * creates an inner map. Get, Remove and Contains index the outer map directly, so for a target
 * type never Put they throw instead of failing soft.
 */
using System.Collections.Generic;
using UnityEngine;

sealed class TargetEntryCache
{
    Dictionary<TargetType, Dictionary<int, PlayerMachineSet>> entries = new Dictionary<TargetType, Dictionary<int, PlayerMachineSet>>();

    public void Put(TargetType targetType, int id, PlayerMachineSet value)
    {
        if (!entries.ContainsKey(targetType))
        {
            entries[targetType] = new Dictionary<int, PlayerMachineSet>();
        }

        // An existing id is overwritten rather than rejected.
        entries[targetType][id] = value;
    }

    public void Remove(TargetType targetType, int id)
    {
        // For a known type but a missing id this does nothing; for an unknown type it throws.
        entries[targetType].Remove(id);
    }

    public PlayerMachineSet Get(TargetType targetType, int id)
    {
        // Throws KeyNotFoundException when either the type or the id is missing, so call Contains
        // first.
        return entries[targetType][id];
    }

    public bool Contains(TargetType targetType, int id)
    {
        return entries[targetType].ContainsKey(id);
    }
}
