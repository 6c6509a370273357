/// <summary>
/// A panel that is shown and hidden.
/// </summary>
internal interface IPanel
{
    OpenResult Show();

    bool Hide();

    bool IsShown();
}
