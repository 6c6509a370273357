internal interface IListenerFactoryBase
{
}
