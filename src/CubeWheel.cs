using UnityEngine;

/// <summary>
/// A wheel cube: its level, whether its motor drives it, its top rpm and the wheel collider it runs on, read by the
/// robot's motor sounds.
/// </summary>
internal sealed class CubeWheel : MonoBehaviour
{
    public int Level = 1;
    public bool motorized = true;
    public float maxRPM = 100f;
    public bool isRemotePlayer;
    public WheelCollider wheelCollider;

    /// <summary>
    /// The wheel's speed as a share of its top rpm.
    /// </summary>
    public float GetRPM()
    {
        return Mathf.Abs(wheelCollider.rpm) / maxRPM;
    }

    /// <summary>
    /// What the motor asks of the wheel, in rpm: the top rpm the way its torque turns it, none without torque.
    /// </summary>
    public float GetVoltage()
    {
        return motorized && wheelCollider.motorTorque != 0f ? Mathf.Sign(wheelCollider.motorTorque) * maxRPM : 0f;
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

    public Rigidbody GetRidgeParent()
    {
        return wheelCollider.attachedRigidbody;
    }
}
