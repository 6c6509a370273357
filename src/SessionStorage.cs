/// <summary>
/// Data kept for the length of a session.
/// </summary>
internal static class SessionStorage
{
    public static byte[] payload;

    public static byte[] characterInputs;

    public static System.Collections.Generic.Dictionary<string, string> hkj;
}
