/// <summary>
/// Keeps the A/B test that code paths depending on it read.
/// </summary>
internal static class BuildInfoStore
{
    public static ABTesting.TestInfo TestInfo { get; private set; }

    public static void SetupCodeDependentTesting(ABTesting.TestInfo info)
    {
        TestInfo = info;
        Utility.Console.Log("A/B test " + info.ActiveTestName + ", group " + info.TestGroup);
    }
}
