/// <summary>
/// The positions of the movement axes in InputCharacterData.
/// </summary>
internal enum CharacterInputAxis
{
    HORIZONTAL,
    VERTICAL
}
