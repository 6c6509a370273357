/// <summary>
/// A component that takes the build-mode editing input.
/// </summary>
internal interface EditingInputBase
{
    void HandleEditingInput(InputEditingData inputData);
}
