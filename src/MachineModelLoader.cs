using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;
using Random = UnityEngine.Random;

using Utility;

/// <summary>
/// Fetches one machine model resource after framework start and builds two pooled, hidden machines
/// from it.
/// </summary>
internal sealed class MachineModelLoader : IWaitForFrameworkInitialization
{
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddLoadedListener(System.Action a)
		=> onLoaded += a;
	
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveLoadedListener(System.Action a)
		=> onLoaded -= a;

	void IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		LoadMachines();
	}

	[Inject]
	public uu SpawnService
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

	private readonly Dictionary<int, bks> machines = new Dictionary<int, bks>();
	private System.Action onLoaded = () => { };
	private uu spawnService;
	private ObjectPool objectPool;
	private IServiceRequestFactory requestFactory;

	public bks GetMachine(int a)
	{
		// Throws KeyNotFoundException for ids 0 and 1 until loading has finished. Wait for the
		// loaded listeners first.
		return machines[a];
	}

	private void LoadMachines()
	{
		fz resourceRequest = RequestFactory.Create<fz>();
		resourceRequest.SetAnswer(new ServiceAnswer<byte[]>(delegate(byte[] array)
		{
		    // Building the machines runs as a task, so the answer callback returns at once.
		    TaskRunner.Instance.Run(LoadMachinesRoutine(array), true);
		}));

		resourceRequest.Execute();
	}

	private IEnumerator LoadMachinesRoutine(byte[] a)
    {
		// Both machines are built from the same bytes, one per frame, to spread the load. The
		// listeners fire only after both exist.
		for (int i = 0; i < 2; i++)
		{
			CreateMachine(i, a);
			yield return null;
		}
		onLoaded();
	}

	private void CreateMachine(int a, byte[] b)
	{
		Console.Log(StringDecoder.GetString(28916838) + a);
		bks machine = new bks();
		machine.zwu = new MachineModel(b);
		machine.Id = a;
		SpawnMachine(a, machine);
		// Spawned machines stay inactive until they are used.
		machine.zwz.SetActive(false);
		// Dictionary.Add throws if an id is added twice, so LoadMachines must run only once.
		machines.Add(a, machine);
	}

	private void SpawnMachine(int a, bks b)
	{
		bzw spawned;
		SpawnService.jov(ref b, Vector3.zero, Quaternion.identity, out spawned);
		// The first entry of zwx must already be filled by the spawn call, or this indexing
		// throws.
		b.zwz = b.zwx[0].aeqs;
		b.zxc = spawned.aekv;
		b.zwz.name = StringDecoder.GetString(28916857) + a;
	}

}
