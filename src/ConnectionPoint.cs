/*
 * Serializable pair of an offset vector and a direction vector, both set by the constructor.
 */
using UnityEngine;

[System.Serializable]
public sealed class ConnectionPoint
{
	public Vector3 offset;
	public Vector3 direction;

	public ConnectionPoint(Vector3 offset, Vector3 direction)
	{
		this.offset 	= offset;
		this.direction 	= direction;
	}
}
