internal interface IListenerContainer
{
}
