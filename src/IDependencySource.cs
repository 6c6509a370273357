/// <summary>
/// Where the electroplate cubes' shields stand in the way of the damage their cubes take.
/// </summary>
internal interface IDependencySource
{
    void AddShield(ElectroplateCube plate, ShieldController shield);

    void RemoveShield(ElectroplateCube plate);
}
