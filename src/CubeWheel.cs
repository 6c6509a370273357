using Simulation;
using UnityEngine;

/// <summary>
/// A wheel cube: its level, whether its motor drives it, its top rpm and torque and the wheel collider it runs on
/// (made for its wheel entry, on its spring), read by the robot's motor sounds.
/// </summary>
internal sealed class CubeWheel : MonoBehaviour, IWheelColliderInfo
{
    public int Level = 1;
    public bool motorized = true;
    public float maxRPM = 100f;
    public float maxTorque = 120f;
    public JointSpring suspensionSpring = new JointSpring { spring = 2000f, damper = 200f, targetPosition = 0.5f };
    public bool isRemotePlayer;
    public WheelCollider wheelCollider;

    private WheelColliderData _wheelData;

    void IWheelColliderInfo.SetWheelColliderInfo(WheelColliderData wheelColliderData)
    {
        _wheelData = wheelColliderData;
    }

    void IWheelColliderInfo.WheelColliderActivated()
    {
        wheelCollider = _wheelData.wheelCollider;
        wheelCollider.suspensionSpring = suspensionSpring;
    }

    /// <summary>
    /// The wheel's speed as a share of its top rpm.
    /// </summary>
    public float GetRPM()
    {
        return Mathf.Abs(wheelCollider.rpm) / maxRPM;
    }

    /// <summary>
    /// What the motor asks of the wheel, in rpm: the share of its top torque applied, of its top rpm.
    /// </summary>
    public float GetVoltage()
    {
        return motorized ? wheelCollider.motorTorque / maxTorque * maxRPM : 0f;
    }

    /// <summary>
    /// Adds the wheel's slip on the ground: how far it spins beyond its speed, and how fast it slides sideways (the
    /// spring's slip), in m/s.
    /// </summary>
    public void AddSlipValues(ref float wheelSlip, ref float pistonSlip)
    {
        WheelHit hit;
        if (wheelCollider.GetGroundHit(out hit))
        {
            wheelSlip += Mathf.Abs(hit.forwardSlip);
            pistonSlip += Mathf.Abs(hit.sidewaysSlip);
        }
    }

    public bool GetWheelOnGround()
    {
        return wheelCollider.isGrounded;
    }

    public Rigidbody GetAttachedRigidbody()
    {
        return wheelCollider.attachedRigidbody;
    }
}
