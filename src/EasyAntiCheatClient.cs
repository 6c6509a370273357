/*
 * Starts the Easy Anti-Cheat client runtime from a scene component and lets other code wait until
 * it is usable. Awake makes a user token, Start initializes the runtime with load, progress and
 * state callbacks and passes it the token, and OnApplicationQuit releases it. The load callback
 * stores the result and sets _loadCompleted, and the state callback sets _activeCompleted once the
 * connection reports Connected. WaitForReady polls these static flags once per second in a
 * coroutine, then calls either the ready or the error callback.
 */
using System;
using System.Collections;
using System.Text;
using EasyAntiCheat.Client;
using UnityEngine;

/// <summary>
/// Exception whose message is the CODE_ERROR prefix, a fixed marker and then the given text;
/// StateChanged logs it for interrupt events.
/// </summary>
public class EACException : Exception
{
    public static string CODE_ERROR = "The Code error is :";

    public EACException(string message) : base(CODE_ERROR + "MERP" + message)
    {
        
    }

}

public class EasyAntiCheatClient : MonoBehaviour
{
	#region Public Members
	// Creating this file and attaching it to an empty game object is required to intialize EAC

	public static byte[] GetUserToken()
	{
		return _userToken;
	}

	public static void WaitForReady(Action readyCallback, Action<string> errorCallback)
	{
		// When the runtime is inactive, the error callback runs at once and no coroutine is
		// started.
		if (!Runtime.IsActive())
		{
			errorCallback("Runtime is not active");
			return;
		}

		TaskRunner.Instance.Run(WaitForReadyRoutine(readyCallback, errorCallback), true);
	}

	private static string _loadErrorMessageToSend = null;

	private static IEnumerator WaitForReadyRoutine(Action readyCallback, Action<string> errorCallback)
	{
		while (false == _loadCompleted)
		{
			yield return _waitOneSecond;
		}

		// A failed load reports the runtime's load message, and readyCallback is then never
		// called.
		if (LoadResult.OK != _loadResult)
		{
			errorCallback(_loadErrorMessageToSend);

			yield break;
		}

		// This wait has no time limit, so readyCallback runs only after StateChanged has seen a
		// Connected status.
		while (false == _activeCompleted)
		{
			yield return _waitOneSecond;
		}

		readyCallback();
	}
	#endregion

	#region Internal/Static

	private static byte[] _userToken;

	private static LoadResult _loadResult;

	private static bool _loadCompleted = false;

	private static bool _activeCompleted = false;

	private static string _activeFailureMessage;

	/// <summary>
	/// One shared WaitForSeconds instance serves every poll.
	/// </summary>
	private static WaitForSeconds _waitOneSecond = new WaitForSeconds(1f);
	#endregion

	#region Unity API
	private void Awake()
	{
		// The ASCII bytes of a new GUID string, so each run gets a different token.
		_userToken = Encoding.ASCII.GetBytes(Guid.NewGuid().ToString());
	}

	private void Start()
	{
		Runtime.Initialize(LoadOperationComplete, LoadProgressUpdate, StateChanged);

		Runtime.UserToken = _userToken;

		// Keeps this component across scene loads so the runtime is still released when the
		// application quits.
		DontDestroyOnLoad(this);
	}

	private void OnApplicationQuit()
	{
		Runtime.Release();
	}

	#endregion

	#region Callbacks

	private static void LoadProgressUpdate(object sender, LoadProgressEventArgs e)
	{
		Utility.Console.Log(string.Format("The progress is {0}", e.Progress));
	}

	private static void LoadOperationComplete(object sender, LoadCompletedEventArgs e)
	{
		// The switch only picks the log line; every failure status, and any unlisted one, goes to
		// the default.
		switch (e.Status)
		{
			case LoadResult.OK:
				Utility.Console.Log("Load Completed - " + e.Message);
				break;

			case LoadResult.DriversNotAvailable:
			case LoadResult.FailedInitialConnect:
			case LoadResult.FailedOtherReason:
			case LoadResult.FailedPolicyRetrieve:
			case LoadResult.FailedRuntimeDataCheck:
			case LoadResult.FailedRuntimeDataDecrypt:
			case LoadResult.FailedSecurityCheck:
			default:
				Utility.Console.Log("Load Failure - " + e.Message);
				break;
		}

		_loadResult = e.Status;
		_loadErrorMessageToSend = e.Message;
		// Set last, so a polling routine that sees the flag also sees the result and the message.
		_loadCompleted = true;
	}

	private static void StateChanged(object sender, StateChangedEventArgs e)
	{
		Utility.Console.Log(string.Format("State Changed - {0}", e.Message));

		// Cleared on each call, so only a UInt32Event leads to the exception being logged below.
		_activeFailureMessage = null;

		switch (e.Type)
		{
			case StateChangeType.UInt32Event:
				_activeFailureMessage = string.Format("interrupt type - {0} msg - {1}", e.Type.ToString(), e.Message);
				break;

			case StateChangeType.ConnectionStatusChanged:
				switch (EasyAntiCheat.Client.Runtime.Connection.Status)
				{
					case ConnectionStatus.Handshake:
					case ConnectionStatus.Connecting:
						Utility.Console.LogWarning(string.Format("is connecting. Status - {0}",
							EasyAntiCheat.Client.Runtime.Connection.StatusMessage));
						break;
					case ConnectionStatus.Connected:
						// Only Connected sets this flag, and nothing here clears it again.
						_activeCompleted = true;
						break;
				}

				break;

			default:

				Utility.Console.LogWarning(string.Format("The type is {0} and the msg is {1} ",e.Type.ToString(), e.Message));
				break;
		}

		if (_activeFailureMessage != null)
		{
			Utility.Console.LogException(new EACException(_activeFailureMessage));
		}
	}
	#endregion
}
