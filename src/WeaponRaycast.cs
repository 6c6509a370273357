using UnityEngine;

/// <summary>
/// Finds the cubes of the match's robots that a shot or a ram reaches. Robots keep no colliders of
/// their own, only their grids of cubes, so it walks a ray, or the inside of a box, in small steps
/// and looks each point up in the grid of every robot but the shooter's.
/// </summary>
public sealed class WeaponRaycast
{
    private const float Step = 0.25f;

    private readonly PlayerSceneRegistry _players;
    private readonly TargetEntryCache _machines;

    internal WeaponRaycast(PlayerSceneRegistry players, TargetEntryCache machines)
    {
        _players = players;
        _machines = machines;
    }

    /// <summary>
    /// The nearest cube along the ray, within range.
    /// </summary>
    internal bool Cast(Vector3 origin, Vector3 direction, float range, GameObject shooter, out int targetIndex, out Byte3 cell)
    {
        direction = direction.normalized;
        for (float distance = 0f; distance <= range; distance += Step)
        {
            if (Find(origin + direction * distance, shooter, out targetIndex, out cell))
            {
                return true;
            }
        }
        targetIndex = -1;
        cell = default(Byte3);
        return false;
    }

    /// <summary>
    /// A cube inside the box.
    /// </summary>
    internal bool Overlap(Bounds box, GameObject owner, out int targetIndex, out Byte3 cell)
    {
        for (float x = box.min.x; x <= box.max.x; x += Step)
        {
            for (float y = box.min.y; y <= box.max.y; y += Step)
            {
                for (float z = box.min.z; z <= box.max.z; z += Step)
                {
                    if (Find(new Vector3(x, y, z), owner, out targetIndex, out cell))
                    {
                        return true;
                    }
                }
            }
        }
        targetIndex = -1;
        cell = default(Byte3);
        return false;
    }

    private bool Find(Vector3 point, GameObject shooter, out int targetIndex, out Byte3 cell)
    {
        foreach (int index in _players.Indices(TargetType.Player))
        {
            GameObject root = _players.GetGameObject(TargetType.Player, index);
            if (root == shooter || !root.activeInHierarchy)
            {
                continue;
            }
            Vector3 local = root.transform.InverseTransformPoint(point);
            cell = new Byte3(local);
            if (Mathf.Min(local.x, local.y, local.z) >= -0.5f && Mathf.Max(local.x, local.y, local.z) <= 255.5f && _machines.Get(TargetType.Player, index).GetMount(cell) != null)
            {
                targetIndex = index;
                return true;
            }
        }
        targetIndex = -1;
        cell = default(Byte3);
        return false;
    }
}
