/*
 * Fans a ping's position, PingType and player id out to every registered listener. Adding and
 * removing listeners is synchronized on the instance, but Raise invokes the delegate without
 * taking that lock.
 */
using System;
using System.Runtime.CompilerServices;
using Simulation;
using UnityEngine;

internal sealed class PingEventHub
{
	/// <summary>
	/// Starts as an empty delegate, so Raise works even when no listeners are registered.
	/// </summary>
	private Action<Vector3, PingType, int> _pingRaised = delegate { };

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddListener(Action<Vector3, PingType, int> listener)
	{
		_pingRaised += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveListener(Action<Vector3, PingType, int> listener)
	{
		_pingRaised -= listener;
	}

	public void Raise(Vector3 position, PingType pingType, int playerId)
	{
		_pingRaised(position, pingType, playerId);
	}
}
