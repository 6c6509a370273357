/// <summary>
/// The chat's log of requests and errors, written to the game's log.
/// </summary>
internal class MessageLog
{
    public void Add(string entry)
    {
        Utility.Console.Log("Chat log: " + entry);
    }
}
