/// <summary>
/// A movement part told when the alignment rectifier takes over the robot and when it hands it back.
/// </summary>
internal interface IPhysicsTickable
{
    void AlignmentRectifierStarted();

    void AlignmentRectifierEnded();
}
