using UnityEngine;

/// <summary>
/// The leg controller's handle on the robot's rigid body.
/// </summary>
internal sealed class LegRigidbodyHandle
{
    private readonly Rigidbody _body;

    public LegRigidbodyHandle(GameObject vehicle)
    {
        _body = vehicle.GetComponent<Rigidbody>();
    }

    public void Tick(float deltaTime)
    {
        _body.WakeUp();
    }
}
