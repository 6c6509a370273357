/*
 * Holds an index and a label together with a scene registry, a target entry cache and a player
 * validator. The constructor sets them all, and they stay public and writable.
 */
using System;
using UnityEngine;

sealed class CacheContext
{
    public int Index;
    public string Label;
    public PlayerSceneRegistry Source;
    public TargetEntryCache Cache;
    public IPlayerValidator Provider;

    public CacheContext(int index, string label, PlayerSceneRegistry source, TargetEntryCache cache, IPlayerValidator provider)
    {
        Index = index;
        Label = label;
        Source = source;
        Cache = cache;
        Provider = provider;
    }
}
