/// <summary>
/// The robots' mech legs, stopped when the battle ends.
/// </summary>
internal interface ICubeMechLegs
{
    void Stop();
}
