/// <summary>
/// How opening a screen turned out, and what the caller is asked to do next.
/// </summary>
internal enum OpenResult
{
    Opened,
    FAILED,
    CloseAll,
    BuyReinforcements
}
