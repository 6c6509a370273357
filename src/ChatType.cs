/// <summary>
/// The chat tabs.
/// </summary>
internal enum ChatType
{
    Global,
    Team,
    Platoon,
    Friend1,
    Friend2,
    Friend3
}
