/*
 * Modal dialog that frees the cursor when it starts. On a Confirm or Cancel button message from
 * the signal chain, it restores the cursor and destroys itself, running the exit flow first on
 * Confirm.
 */
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

namespace Simulation
{
	public sealed class ExitPlanetDialog : MonoBehaviour, IInjectionAware, IChainListener
	{
		[Inject]
		public ICursorMode cursorMode { private get; set; }

		[Inject]
		public IContainer container { private get; set; }

		void IInjectionAware.OnDependenciesInjected()
		{
			entityFunctions = new ExitFlow();
			// The flow is created here and injected from the same container before any button
			// message can reach OnConfirm.
			container.Inject(entityFunctions);
		}

		public void Listen(object message)
		{
			if (message is ButtonType)
			{
				ButtonType buttonType = (ButtonType)message;
				if (buttonType == ButtonType.Confirm)
				{
					OnConfirm();
				}
				if (buttonType == ButtonType.Cancel)
				{
					OnCancel();
				}
			}
		}

		private void Start()
		{
			OnAppear();
		}

		private void OnConfirm()
		{
			entityFunctions.Exit();
			DestroySelf();
		}

		private void OnCancel()
		{
			DestroySelf();
		}

		private void OnAppear()
		{
			cursorMode.PushFreeMode();
		}

		private void DestroySelf()
		{
			// Pops the free mode pushed in OnAppear.
			cursorMode.PopFreeMode();
			gameObject.SetActive(false);
			GameObject.Destroy(gameObject);
		}

		private ExitFlow entityFunctions;
	}
}
