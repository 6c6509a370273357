/// <summary>
/// What each cube type brings to a robot: health, armour, whether it is a mega module and whether
/// it joins the robot.
/// </summary>
internal interface ICubeDamageTable
{
    int GetBaseCubeHealthValue(CubeTypeID id);

    int GetCubeArmourValue(CubeTypeID id);

    bool IsMegaModule(CubeTypeID id);

    bool Connects(CubeTypeID id);
}
