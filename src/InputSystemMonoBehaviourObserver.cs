using System.Collections.Generic;

/// <summary>
/// The screens of a battle that observe the input system, such as the pause menu.
/// </summary>
public sealed class InputSystemMonoBehaviourObserver
{
    private readonly List<DialogueScreenBase> _observers = new List<DialogueScreenBase>();

    internal void AddObservers(DialogueScreenBase[] observers)
    {
        _observers.AddRange(observers);
    }
}
