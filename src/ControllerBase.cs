using System.Collections.Generic;

/// <summary>
/// The base of the leg controllers: the legs it moves and the handle on the robot's body.
/// </summary>
internal abstract class ControllerBase
{
    protected List<Simulation.CubeLeg> legs = new List<Simulation.CubeLeg>();
    protected LegRigidbodyHandle rigidbodyHandle;

    public abstract void UpdateLegPhysics(float deltaTime);

    public abstract void UpdateLegs(float deltaTime);

    protected void UpdateLegHeight(Simulation.CubeLeg leg, float deltaTime)
    {
        leg.UpdateHeight(deltaTime);
    }

    protected void UpdateLegMovement(Simulation.CubeLeg leg, float deltaTime)
    {
        leg.UpdateMovement(deltaTime);
    }
}
