/// <summary>
/// A robot the client holds: its model, tier, cube count, armour tier, weapon category and class,
/// and the colour map of its model.
/// </summary>
internal sealed class GarageSlotData
{
    private byte[] _colorMap;

    public MachineModel machineModel;
    public uint robotTier;
    public uint cubesNumber;
    public uint robotArmourTier;
    public WeaponCategory weaponCategory;
    public RobotClass roboclass;

    /// <summary>
    /// Setting the map also paints the held model with it.
    /// </summary>
    public byte[] colorMap
    {
        get { return _colorMap; }
        set
        {
            _colorMap = value;
            if (machineModel != null)
            {
                machineModel.SetColorData(value);
            }
        }
    }
}
