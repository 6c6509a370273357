/// <summary>
/// The build-mode editing input of a frame, one value an axis.
/// </summary>
internal abstract class InputEditingData
{
    public abstract float this[EditingInputAxis axis] { get; }
}
