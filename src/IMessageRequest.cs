/// <summary>
/// A request sent as a PlayerIO message.
/// </summary>
internal interface IMessageRequest
{
}
