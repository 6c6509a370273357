/// <summary>
/// The interface texts the shop screens show.
/// </summary>
internal static class ScriptLocalization
{
    public const string ALL = "All";
    public const string LEVEL_LOWER = "Cost";
    public const string GARAGE_EXPENSIVE = "Expensive";
    public const string GARAGE_SHEET_COMMUNITY_ALL_TYPES = "All types";
    public const string GARAGE_SHEET_COMMUNITY_SORT_NEWEST = "Newest";
    public const string GARAGE_SHEET_COMMUNITY_SORT_WHEELED = "Wheeled";
    public const string GARAGE_SHEET_COMMUNITY_POPUP_LEVEL = "Unlocks at level {0}";
    public const string GARAGE_SHEET_COMMUNITY_POPUP_ADMIN = "Admins only";
    public const string GARAGE_SHEET_PLAYER_BUILD_NOT_AVAILABLE = "Not available";
    public const string LOADING = "Loading";
}
