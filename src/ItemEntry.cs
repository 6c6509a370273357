internal sealed class ItemEntry
{
}
