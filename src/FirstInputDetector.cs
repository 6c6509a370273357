/*
 * Reports the first non-zero vertical or horizontal movement input once, through AnalyticsTracker.
 */
using Svelto.ES.Legacy;

internal sealed class FirstInputDetector : MachineTrackerBase, IInputComponent, IComponent
{
	/// <summary>
	/// Static, so shared by all detectors; Reset does not clear it.
	/// </summary>
	private static bool isSet;

	public FirstInputDetector()
	{
	}

	public void HandleCharacterInput(InputCharacterData input)
	{
		if (!FirstInputDetector.isSet)
		{
			if (input[CharacterInputAxis.VERTICAL] != 0f || input[CharacterInputAxis.HORIZONTAL] != 0f)
			{
				AnalyticsTracker.TrackFirstMovement();
				FirstInputDetector.isSet = true;
			}
		}
	}

	public void Reset()
	{
	}
}
