public sealed class OverclockerLevelData
{
}
