/// <summary>
/// The build-mode editing input of a frame, one value an axis.
/// </summary>
internal sealed class InputEditingData
{
    private readonly float[] _values = new float[System.Enum.GetValues(typeof(EditingInputAxis)).Length];

    public float this[EditingInputAxis axis]
    {
        get { return _values[(int)axis]; }
        set { _values[(int)axis] = value; }
    }
}
