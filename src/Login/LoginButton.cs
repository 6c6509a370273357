using Svelto.SignalChain;
using UnityEngine;

namespace Login
{
	public class LoginButton : MonoBehaviour
	{
		private BubbleSignal<Login> _submit;

		// Called at the start of the first Update() call.
		private void Start()
		{
			_submit = new BubbleSignal<Login>(transform); 
		}

		// Called when the button internals register a click.
		// This in turn passes the signal up the chain for processing by higher objects.
		private void OnClick()
		{
			// Sends LoginClicked up the hierarchy from this button's transform.
			_submit.TargetedDispatch<string>(ClickEventNames.LoginClicked);
		}
	}
}
