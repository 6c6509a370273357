internal sealed class bks
{
}
