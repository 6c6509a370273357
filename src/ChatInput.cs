/*
 * A chat text input that toggles the chat through the injected bridge whenever it gains selection.
 */
using Svelto.IoC;

public class ChatInput : UIInput
{
    ChatWidgetBridge _chatService;

    [Inject]
    internal ChatWidgetBridge ChatService { private get { return _chatService; } set { _chatService = value; } }

    public void Select() => OnSelect(true);

    public void Deselect()
    {
        // Clearing the global selection first means the input no longer counts as selected.
        UICamera.selectedObject = null;
        OnSelect(false);
    }

    protected override void OnSelect(bool isSelected)
    {
        if (isSelected)
            ChatService.ToggleChat();
        base.OnSelect(isSelected);
    }
}
