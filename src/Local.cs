/// <summary>
/// Keys of the values the game keeps on this machine.
/// </summary>
internal static class Local
{
    internal static class PlayerPrefs
    {
        public const string Username = "Username";
        public const string Token = "Token";
    }
}
