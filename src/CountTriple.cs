/// <summary>
/// Plain holder for three integer counts, with no behaviour.
/// </summary>
internal sealed class CountTriple {
    public int FirstCount;
    public int SecondCount;
    public int ThirdCount;
}
