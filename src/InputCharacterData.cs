/// <summary>
/// One frame of the player's driving input, by position: the horizontal and vertical axes, two
/// movement buttons, the two look axes and two more buttons (1 when held).
/// </summary>
public sealed class InputCharacterData
{
    public readonly float[] data = new float[8];

    public float this[CharacterInputAxis axis]
    {
        get { return data[(int)axis]; }
    }
}
