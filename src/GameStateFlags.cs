internal sealed class GameStateFlags {
    private bool hasResult;

    private Simulation.GameStateResult result;

    public GameStateFlags() {
    }
    public bool IsSet() {
        return this.hasResult;
    }
    public bool CanContinue() {
        // Before any result is set, the default enum value is compared, so check IsSet first.
        return this.result != Simulation.GameStateResult.Quit;
    }
    public string GetResultName() {
        return this.result.ToString();
    }
    public void SetHasResult(bool hasResult) {
        this.hasResult = hasResult;
    }
    public void SetResult(Simulation.GameStateResult result) {
        // Setting a result always marks the state as having one.
        this.hasResult = true;
        this.result = result;
    }
}
