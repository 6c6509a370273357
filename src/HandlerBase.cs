internal abstract class HandlerBase<T>
{
}
