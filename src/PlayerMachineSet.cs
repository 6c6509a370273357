using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cubes of one robot: which cube fills each grid cell, and the set of its cubes; and the model
/// of the current robot they were built from.
/// </summary>
internal sealed class PlayerMachineSet
{
    private MachineModel _currentModel = new MachineModel();

    private readonly Dictionary<Byte3, WeaponMount> _cells = new Dictionary<Byte3, WeaponMount>();
    private readonly HashSet<BuffEntity> _cubes = new HashSet<BuffEntity>();

    /// <summary>
    /// The cube in the cell, or null when the cell is empty.
    /// </summary>
    public WeaponMount GetMount(Byte3 slot)
    {
        WeaponMount mount;
        return _cells.TryGetValue(slot, out mount) ? mount : null;
    }

    /// <summary>
    /// Puts the cube and its object in its cell; a null cube empties the cell.
    /// </summary>
    public void SetCell(Byte3 cell, BuffEntity cube, GameObject cubeObject)
    {
        if (cube == null)
        {
            _cells.Remove(cell);
            return;
        }
        _cells[cell] = new WeaponMount(cube, cubeObject);
    }

    /// <summary>
    /// Gives a further cell to a cube that reaches over it.
    /// </summary>
    public void AddCoveredCell(Byte3 cell, BuffEntity cube, GameObject cubeObject)
    {
        _cells[cell] = new WeaponMount(cube, cubeObject);
    }

    public void AddCube(BuffEntity cube)
    {
        _cubes.Add(cube);
    }

    public void RemoveCube(BuffEntity cube)
    {
        _cubes.Remove(cube);
    }

    /// <summary>
    /// Whether the cell lies on the grid, 0 to 255 on each axis.
    /// </summary>
    public bool IsOnGrid(Int3 cell)
    {
        return cell.x >= 0 && cell.x <= byte.MaxValue && cell.y >= 0 && cell.y <= byte.MaxValue && cell.z >= 0 && cell.z <= byte.MaxValue;
    }

    /// <summary>
    /// The cube in the cell of a grid key, or null when the cell is empty.
    /// </summary>
    public WeaponMount GetCubeData(int gridKey)
    {
        return GetMount(Byte3.KeyGrid(gridKey));
    }

    /// <summary>
    /// The size of the grid the cubes fill: one more than the highest cell on each axis.
    /// </summary>
    public Int3 GetGridSize()
    {
        var size = new Int3();
        foreach (Byte3 cell in _cells.Keys)
        {
            size = new Int3(Mathf.Max(size.x, cell.x + 1), Mathf.Max(size.y, cell.y + 1), Mathf.Max(size.z, cell.z + 1));
        }
        return size;
    }

    public MachineModel GetCurrentMachineModel()
    {
        return _currentModel;
    }

    public void SetCurrentMachineModel(MachineModel model)
    {
        _currentModel = model;
    }

    /// <summary>
    /// Empties every cell, for a robot to be built anew.
    /// </summary>
    public void Clear()
    {
        _cells.Clear();
        _cubes.Clear();
    }

    public HashSet<BuffEntity> GetCubes()
    {
        return _cubes;
    }
}
