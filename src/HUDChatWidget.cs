/// <summary>
/// The battle HUD's chat widget.
/// </summary>
internal abstract class HUDChatWidget
{
    public abstract void ajlr(ChatMessage2[] messages, bool hasActiveSession);

    public abstract void ajlq(ChatMessage2 message, bool hasActiveSession);

    public abstract void ajlm(ToggleType toggle);

    public abstract void SetEnabledToggles(bool platoon, bool friend1, bool friend2, bool friend3);

    public abstract void agas();

    public abstract void ajll();

    public abstract void ChatToggle();

    public abstract void agav(bool active);

    public abstract void ajlu(string notice);

    public abstract void ajls(bool show);

    internal enum ToggleType
    {
        Global,
        Platoon,
        Friend1,
        Friend2,
        Friend3
    }
}
