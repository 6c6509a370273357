using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The leg controller's handle on the robot's rigid body: it gathers the legs' forces and torques and applies them each tick.
/// </summary>
internal sealed class LegRigidbodyHandle
{
    private readonly Rigidbody _body;
    private readonly List<KeyValuePair<Vector3, Vector3>> _forces = new List<KeyValuePair<Vector3, Vector3>>();
    private Vector3 _torque;

    public LegRigidbodyHandle(GameObject vehicle)
    {
        _body = vehicle.GetComponent<Rigidbody>();
    }

    public Rigidbody body
    {
        get { return _body; }
    }

    public void AddForceAtPosition(Vector3 force, Vector3 position)
    {
        _forces.Add(new KeyValuePair<Vector3, Vector3>(force, position));
    }

    public void AddTorque(Vector3 torque)
    {
        _torque += torque;
    }

    public void Tick(float deltaTime)
    {
        _body.WakeUp();
        foreach (KeyValuePair<Vector3, Vector3> force in _forces)
        {
            _body.AddForceAtPosition(force.Key, force.Value);
        }
        _body.AddTorque(_torque);
        _forces.Clear();
        _torque = Vector3.zero;
    }
}
