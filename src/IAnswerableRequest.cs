/// <summary>
/// A request that answers the garage slot limit.
/// </summary>
internal interface IAnswerableRequest
{
}
