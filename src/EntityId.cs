/// <summary>
/// The id of a target of the match.
/// </summary>
internal struct EntityId
{
    public int Id;
}
