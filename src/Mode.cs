/// <summary>
/// The cursor's mode: locked to steer the view, or free for the GUI.
/// </summary>
public enum Mode
{
    Lock,
    Free
}
