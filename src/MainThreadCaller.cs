using System;
using UnityEngine;
using Svelto.DataStructures;

/// <summary>
/// Singleton through which any thread queues work for MainThreadBehaviour.
/// </summary>
public sealed class MainThreadCaller
{
	//The \class MainThreadCaller is used to call main thread methods from any thread
	//The Init method must be called from the main thread
	//In Unity the Init method must be called in the Awake or Start methods in one MonoBehaviour of your choice

	#region Attributes

	MainThreadBehaviour _mainThreadBehaviour;

	private ThreadSafeQueue<Action> _actionList = new ThreadSafeQueue<Action>();
	private static MainThreadCaller _instance;

	#endregion

	#region Properties

	public static MainThreadCaller Instance
	{
		get
		{
			// Created on first access.
			if (_instance == null)
			{
				_instance = new MainThreadCaller();
			}

			return _instance;
		}
	}

	#endregion

	#region Constructors


	#endregion

	#region Functions

	/// <summary>
	/// Reuses a GameObject named "MainThreadMono" if one exists, so a repeated Init attaches to the
	/// same behaviour. A newly created one survives scene loads.
	/// </summary>
	public static void Init()
	{
		GameObject tmpMainThreadCaller = GameObject.Find("MainThreadMono");

		if (tmpMainThreadCaller == null)
		{
			tmpMainThreadCaller = new GameObject("MainThreadMono");
			GameObject.DontDestroyOnLoad(tmpMainThreadCaller);
		}

		//We should do the init from the main thread, so we can look for the Monobehaviour now
		if ((Instance._mainThreadBehaviour = tmpMainThreadCaller.GetComponent<MainThreadBehaviour>()) == null)
			Instance._mainThreadBehaviour = tmpMainThreadCaller.AddComponent<MainThreadBehaviour>();

		// The behaviour drains the same queue that PushAction fills.
		Instance._mainThreadBehaviour.queue = Instance._actionList;
	}

	/// <summary>
	/// The action runs on the next Update of the behaviour, or in OnDisable when the behaviour is
	/// disabled.
	/// </summary>
	public void PushAction(Action action)
	{
		_actionList.Enqueue(action);
	}

	#endregion
}
