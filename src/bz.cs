/// <summary>
/// A panel that is shown and hidden.
/// </summary>
internal interface bz
{
    OpenResult Show();

    bool Hide();

    bool IsShown();
}
