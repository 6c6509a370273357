/// <summary>
/// Data kept for the length of a session.
/// </summary>
internal static class SessionStorage
{
    public static byte[] payload;

    public static byte[] characterInputs;

    public static System.Collections.Generic.Dictionary<string, string> matchProperties;

    public static byte[] extraPayload;

    public static uint mask;

    public static string matchId;

    public static System.Collections.Generic.Dictionary<string, DataBundle> bundles;
}
