internal sealed class Payload
{
}
