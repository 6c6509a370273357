/// <summary>
/// The names of the click signals that buttons send up their chain.
/// </summary>
internal static class ClickEventNames
{
    public const string LoginClicked = "LoginClicked";
}
