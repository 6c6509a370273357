/*
 * Sends a single analytics event the first time any instance sees non-zero vertical or horizontal
 * input.
 */
using Svelto.ES.Legacy;
using UnityEngine;

sealed class MovementInputListener : MachineTrackerBase, IInputComponent, IComponent
{
    /// <summary>
    /// Static, so it is shared by all instances and stays set for the life of the process; Reset
    /// does not clear it.
    /// </summary>
    static bool hasMoved;

    public void HandleCharacterInput(InputCharacterData input)
    {
        if (!hasMoved)
        {
            if (input[CharacterInputAxis.VERTICAL] != 0.0F || input[CharacterInputAxis.HORIZONTAL] != 0.0F)
            {
                AnalyticsTracker.TrackFirstMovement();
                hasMoved = true;
            }
        }
    }

    public void Reset()
    {
    }
}
