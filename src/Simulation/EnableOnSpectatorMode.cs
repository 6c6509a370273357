/*
 * Shows its GameObject only while the local player is a spectator. It subscribes to the injected
 * listener after injection and unsubscribes when destroyed.
 */
using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
	public class EnableOnSpectatorMode : MonoBehaviour, IInjectionAware
	{
		[Inject]
		internal IBuffListener SpectatorController { private get; set; }

		void IInjectionAware.OnDependenciesInjected()
		{
			if (SpectatorController != null)
			{
				SpectatorController.AddListener(OnLocalPlayerInformationUpdated);
			}
		}

		private void OnDestroy()
		{
			if (SpectatorController != null)
			{
				SpectatorController.RemoveListener(OnLocalPlayerInformationUpdated);
			}
		}

		/// <summary>
		/// The team index is ignored, so only the spectator flag decides whether the object is
		/// active.
		/// </summary>
		private void OnLocalPlayerInformationUpdated(int teamIndex, bool isSpectator)
		{
			gameObject.SetActive(isSpectator);
		}
	}
}
