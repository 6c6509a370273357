internal sealed class SpawningPoint
{
}
