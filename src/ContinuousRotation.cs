/*
 * Spins the object about Axis at DegreesPerSecondRotation, scaled by Time.deltaTime so the speed
 * does not depend on frame rate; Rotate with an axis and angle turns in local space.
 */
using UnityEngine;

public sealed class ContinuousRotation : MonoBehaviour
{
	Transform thisTransform;
    public Vector3 Axis = Vector3.up;
    public float DegreesPerSecondRotation = 30;

    // ---------------------------------------------------------------------------------------------------------------
    void Awake()
	{
		thisTransform = transform;
	}
	

    // ---------------------------------------------------------------------------------------------------------------
    void Update()
    {
		thisTransform.Rotate(Axis, DegreesPerSecondRotation * Time.deltaTime);
	}
}
