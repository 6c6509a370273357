/*
 * Input component that, on every LateUpdate, points the fireTiming event at its own GameObject. It
 * clears that event's settings whenever input channel 12 is positive.
 */
using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
	internal class FireTimingMonoBehaviour : MonoBehaviour, MachineTrackerBase, IDisableInMultiplayer, IInputComponent, Svelto.ES.Legacy.IComponent
	{
		[Inject]
		internal InputBinding           InputBinding { get; set; }
		[Inject]
		internal CameraBinding          CameraBinding { get; set; }
		[Inject]
		internal TargetEntryCache       Machines { get; set; }
		[Inject]
		internal BaseStatus             Status { get; set; }
		[Inject]
		internal WeaponBinding          WeaponBinding { get; set; }

		internal IEntityEvent           fireTiming;

		void LateUpdate()
		{
			fireTiming.SetTargetObject(base.gameObject);
		}

		public void HandleCharacterInput(InputCharacterData data)
		{
			// Any positive value triggers the clear, while zero or negative values leave the
			// settings untouched.
			if (data.data[12] > 0f)
			{
				fireTiming.ClearSettings();
			}
		}
	}
}
