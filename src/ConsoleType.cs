/// <summary>
/// The kind of a console in the level: a normal one or a broken one.
/// </summary>
public enum ConsoleType
{
    Normal,
    Broken
}
