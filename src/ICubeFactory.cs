using UnityEngine;

/// <summary>
/// Makes the object of one cube of a robot.
/// </summary>
internal interface ICubeFactory
{
    GameObject BuildCube(CubeTypeID id, Vector3 position, Quaternion rotation, TargetType targetType);
}
