/// <summary>
/// What a request to the screen manager asks of a screen.
/// </summary>
internal enum GuiInputType
{
    Show,
    Hide,
    Toggle
}
