using System;

/// <summary>
/// A character's death and revival.
/// </summary>
internal interface ICharacterEvents
{
    void OnDied(Action listener);
    void OnRevived(Action listener);
}
