/// <summary>
/// A request that loads a robot by id.
/// </summary>
internal interface InputSelectOption
{
}
