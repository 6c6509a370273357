/// <summary>
/// The paths of the prefabs the game builds from Resources.
/// </summary>
internal static class ResourcesUtils
{
    public static class Strings
    {
        public const string INTERFACE_SCREENS_LOADINGSCREEN = "Interface/Screens/LoadingScreen";
    }
}
