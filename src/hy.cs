internal sealed class hy
{
}
