/// <summary>
/// The local player's state: a primary and a secondary state.
/// </summary>
internal sealed class PlayerStateService
{
    public string PrimaryState { get; private set; }

    public string SecondaryState { get; private set; }

    public void SetPrimaryState(string state)
    {
        PrimaryState = state;
        Utility.Console.Log("Player state: " + state);
    }

    public void SetSecondaryState(string state)
    {
        SecondaryState = state;
        Utility.Console.Log("Player secondary state: " + state);
    }
}
