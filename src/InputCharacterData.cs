internal sealed class InputCharacterData
{
}
