internal abstract class EventSourceBase
{
}
