/*
 * Holds a single GameObject reference, Root, with no behaviour of its own.
 */
using UnityEngine;

internal sealed class LegView
{
	public GameObject Root;
}
