/*
 * Once the framework has initialised, requests the current machine model bytes and, on success,
 * runs a routine that builds machines 0 and 1 from the same bytes, one per frame. Each machine is
 * spawned at the origin, deactivated and stored by id. The loaded listeners are invoked only after
 * both exist.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;
using Random = UnityEngine.Random;

using Utility;

internal sealed class MachineModelLoader : IWaitForFrameworkInitialization
{
	/// <summary>
	/// Synchronized locks on this instance, so adding and removing listeners cannot interleave on
	/// the shared delegate.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddLoadedListener(System.Action listener)
		=> onLoaded += listener;
	
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveLoadedListener(System.Action listener)
		=> onLoaded -= listener;

	void IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		LoadMachines();
	}

	[Inject]
	public MachineSpawner SpawnService
	{
		protected get => spawnService;
		set => spawnService = value;
	}

	[Inject]
	public ObjectPool ObjectPool
	{
		protected get => objectPool;
		set => objectPool = value;
	}

	[Inject]
	public IServiceRequestFactory RequestFactory
	{
		private get => requestFactory;
		set => requestFactory = value;
	}

	private readonly Dictionary<int, MatchMachine> machines = new Dictionary<int, MatchMachine>();
	/// <summary>
	/// Starting with an empty lambda lets the routine call onLoaded() without a null check.
	/// </summary>
	private System.Action onLoaded = () => { };
	private MachineSpawner spawnService;
	private ObjectPool objectPool;
	private IServiceRequestFactory requestFactory;

	public MatchMachine GetMachine(int id)
	{
		// The dictionary indexer throws KeyNotFoundException for any id not yet created, including
		// any id before loading finishes.
		return machines[id];
	}

	private void LoadMachines()
	{
		LoadCurrentMachineRequest resourceRequest = RequestFactory.Create<LoadCurrentMachineRequest>();
		resourceRequest.SetAnswer(new ServiceAnswer<byte[]>(delegate(byte[] model)
		{
		    // Machine creation starts only from this success callback; if the request never
		    // succeeds, no machines are built and the listeners never fire.
		    TaskRunner.Instance.Run(LoadMachinesRoutine(model), true);
		}));

		resourceRequest.Execute();
	}

	private IEnumerator LoadMachinesRoutine(byte[] model)
    {
		for (int i = 0; i < 2; i++)
		{
			CreateMachine(i, model);
			// Yielding after each machine spreads the spawning over separate frames.
			yield return null;
		}
		onLoaded();
	}

	private void CreateMachine(int id, byte[] model)
	{
		Console.Log(StringDecoder.GetString(28916838) + id);
		MatchMachine machine = new MatchMachine();
		machine.Model = new MachineModel(model);
		machine.Id = id;
		SpawnMachine(id, machine);
		// Root is assigned inside SpawnMachine, so it must run before this deactivation.
		machine.Root.SetActive(false);
		machines.Add(id, machine);
	}

	private void SpawnMachine(int id, MatchMachine machine)
	{
		MachineConnections spawned;
		// The machine goes in by ref and the connections come out, so the lines below read the
		// machine as Spawn leaves it.
		SpawnService.Spawn(ref machine, Vector3.zero, Quaternion.identity, out spawned);
		// The first entry of Spawned must already be filled by the spawn call, or this indexing
		// throws.
		machine.Root = machine.Spawned[0].Root;
		machine.GraphRecord = spawned.GraphRecord;
		machine.Root.name = StringDecoder.GetString(28916857) + id;
	}

}
