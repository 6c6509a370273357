/*
 * Component exposing one prefab through an inspector field; its Awake does nothing.
 */
using UnityEngine;

public sealed class ConsolePrefabHolder : MonoBehaviour
{
    public GameObject prefab;

	// ---------------------------------------------------------------------------------------------------------------
	void Awake()
	{
	}
}
