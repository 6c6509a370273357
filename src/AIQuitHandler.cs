using System;

/// <summary>
/// The quit of a practice battle: there is no game server to tell, so what follows runs at once.
/// </summary>
internal sealed class AIQuitHandler : QuitHandler
{
    public override void Quit(bool leftEarly, Action onDone)
    {
        onDone();
    }
}
