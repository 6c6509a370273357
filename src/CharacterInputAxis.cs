/// <summary>
/// The positions of the movement axes in InputCharacterData.
/// </summary>
public enum CharacterInputAxis
{
    HORIZONTAL,
    VERTICAL
}
