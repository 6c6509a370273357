internal abstract class aai<T>
{
}
