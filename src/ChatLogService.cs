/// <summary>
/// The chat's unseen messages: each live message from another player that the chat shows counts
/// until the player writes; the chat's flasher blinks while any count and its label shows how many.
/// </summary>
internal class ChatLogService
{
    private int _unseen;
    private ChatFlasher _flasher;

    internal void SetFlasher(ChatFlasher flasher)
    {
        _flasher = flasher;
        Flash();
    }

    public void CountMessage(bool isFromOtherSender)
    {
        if (isFromOtherSender)
        {
            _unseen++;
            Flash();
        }
    }

    public void ClearUnseen()
    {
        _unseen = 0;
        Flash();
    }

    private void Flash()
    {
        if (_flasher != null)
        {
            _flasher.ShouldFlash(_unseen > 0);
            _flasher.SetLabel(_unseen > 0 ? _unseen.ToString() : string.Empty);
        }
    }
}
