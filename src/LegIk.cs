using UnityEngine;

/// <summary>
/// Finds where a leg's ankle meets the floor: the first floor along the leg within its length, in the robot's grid
/// space. A floor that is one of the robot's own cubes does not count.
/// </summary>
internal static class LegIk
{
    public static bool Solve(LegIkSolver solver, ref IkResult result)
    {
        RaycastHit hit;
        float reach = solver.length - Vector3.Distance(solver.origin, solver.legPosition);
        if (!Physics.Raycast(solver.origin, solver.direction, out hit, reach, PhysicsLayers.LegGroundMask))
        {
            return false;
        }
        Vector3 point = solver.body.transform.InverseTransformPoint(hit.point);
        Byte3 cell = MuzzleLocator.ToGridPosition(point, solver.targetType);
        if (cell != solver.cell && solver.machine.GetMount(cell) != null)
        {
            return false;
        }
        result.Point = point;
        return true;
    }

    /// <summary>
    /// One leg's question: from where, along which way and how far it reaches, on which robot.
    /// </summary>
    internal sealed class LegIkSolver
    {
        public Vector3 origin;
        public Rigidbody body;
        public Vector3 legPosition;
        public Vector3 direction;
        public float length;
        public PlayerMachineSet machine;
        public TargetType targetType;
        public Byte3 cell;

        public void Setup(Vector3 origin, Rigidbody body, Vector3 legPosition, Vector3 direction, float length, PlayerMachineSet machine, TargetType targetType, Byte3 cell)
        {
            this.origin = origin;
            this.body = body;
            this.legPosition = legPosition;
            this.direction = direction;
            this.length = length;
            this.machine = machine;
            this.targetType = targetType;
            this.cell = cell;
        }
    }

    internal struct IkResult
    {
        public Vector3 Point;
    }
}
