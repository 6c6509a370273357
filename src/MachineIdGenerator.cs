/// <summary>
/// Hands out machine ids: 1, 2, 3 ...
/// </summary>
internal sealed class MachineIdGenerator
{
    private int _last;

    public int NextId()
    {
        return ++_last;
    }
}
