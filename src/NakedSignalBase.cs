internal abstract class NakedSignalBase
{
}
