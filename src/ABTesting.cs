/// <summary>
/// The A/B test the server puts this player in.
/// </summary>
internal static class ABTesting
{
    internal sealed class TestInfo
    {
        public string ActiveTestName;
        public int TestGroup;
    }
}
