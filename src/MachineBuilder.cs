/*
 * Turns a machine map into placed cube GameObjects plus a connection graph rooted at the cube
 * nearest the map's average position. BuildMachine runs the steps in an order that matters:
 * DetectIfHasMegaModule resets and fills the static location maps and the average, BuildCubes
 * creates or reuses objects and picks the root, FindCubeMachine walks connections from that root,
 * BuildCubeMachine turns the recorded connections into the graph, and the bounds pass measures
 * connected cubes and removes the rest. The maps, queue and connection list are static, so every
 * MachineBuilder shares them and only one build can be in progress at once.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class MachineBuilder
{
	private ICubeFactory _cubeFactory;

	private ICubeCatalog _cubeCatalog;

	private ICubeDamageTable _cubeConnector;

	private MeshEdgeGraph _bindRootWithCubeInfo;

	private BuffEntity _rootCubeData;

	/// <summary>
	/// Passed in from outside; BuildCubes adds the first object built for each reused cube type and
	/// hands that same object to later cubes of the type.
	/// </summary>
	private Dictionary<CubeTypeID, GameObject> pooledGosByCubeTypeID;

	private GraphContext _cpFactory;

	public MachineBuilder(ICubeFactory cubeFactory, ICubeCatalog cubeCatalog, ICubeDamageTable cubeConnector, Dictionary<CubeTypeID, GameObject> pooledGosByCubeTypeID, GraphContext cpFactory)
	{
		this._cubeFactory = cubeFactory;
		this._cubeCatalog = cubeCatalog;
		this._cubeConnector = cubeConnector;
		this.pooledGosByCubeTypeID = pooledGosByCubeTypeID;
		this._cpFactory = cpFactory;
	}

	/// <summary>
	/// Maps each cube's own cell, and every cell its connection points reach, to the cube's map
	/// entry, so a neighbour lookup finds multi-cell cubes from any of those cells.
	/// </summary>
	private static Dictionary<Byte3, ScaleTable> _holderByLocation = new Dictionary<Byte3, ScaleTable>();

	/// <summary>
	/// Keyed by the hash of each cube's anchor point; FindCube, GetNode and the build steps all
	/// look cubes up through it.
	/// </summary>
	private static Dictionary<int, BuffEntity> _dataByLocationHash = new Dictionary<int, BuffEntity>();

	private static Queue<HealLink> _queue = new Queue<HealLink>();

	private static Dictionary<int, HealLink> _nodeByLocationHash = new Dictionary<int, HealLink>();

	/// <summary>
	/// Each entry packs two location hashes, the visiting cube's in the low 32 bits and its
	/// neighbour's in the high 32.
	/// </summary>
	private static FasterList<ulong> _connections = new FasterList<ulong>();

	private Vector3 averagePositionSum = Vector3.zero;

	public MachineConnections BuildMachine(MachineMap data, PlayerMachineSet machineSet, MachineInfo machineInfo, FasterList<BuffEntity> connectedCubes, TargetType type)
	{
		// hasMegaModule is only ever set to true here, never cleared, so it keeps any earlier true
		// value.
		this.DetectIfHasMegaModule(data, ref machineInfo.hasMegaModule);
		this.BuildCubes(data, machineSet, type);
		MachineConnections cubeMachine = this.FindCubeMachine(machineSet, connectedCubes);
		this.BuildCubeMachine(cubeMachine);
		Bounds machineBounds = this.BuildBoundsFromCubeDatas(machineSet, cubeMachine, type);
		machineInfo.MachineSize = machineBounds.size;
		machineInfo.MachineCenter = machineBounds.center;
		return cubeMachine;
	}

	/// <summary>
	/// Reads the static map, so it sees cubes from the most recent build by any MachineBuilder and
	/// returns null for a hash it does not hold.
	/// </summary>
	public BuffEntity FindCube(int hashCode)
	{
		if (MachineBuilder._dataByLocationHash.ContainsKey(hashCode))
		{
			return MachineBuilder._dataByLocationHash[hashCode];
		}
		return null;
	}

	private Bounds BuildBoundsFromCubeDatas(PlayerMachineSet machineSimulator, MachineConnections cubeMachine, TargetType targetType)
	{
		// The starting bounds come from the root's first shape, so the root needs at least one
		// collider.
		Bounds result = this._rootCubeData.shapes[0].WorldBounds;
		foreach (BuffEntity cubeTypeData in MachineBuilder._dataByLocationHash.Values)
		{
			WeaponMount cubeInstance = machineSimulator.GetMount(cubeTypeData.AnchorPoint);
			if (cubeTypeData.Connected)
			{
				this.CalculateBoundingBox(cubeInstance, machineSimulator, ref result, targetType);
			}
			else
			{
				// A cube the walk never reached is dropped: its GameObject is destroyed unless it
				// is the shared reused one, and its cell and entry leave the machine set.
				if (!cubeTypeData.GetCube().isGoReused)
				{
					UnityEngine.Object.DestroyImmediate(cubeInstance.GetCubeObject());
				}
				machineSimulator.SetCell(cubeTypeData.AnchorPoint, null, null);
				machineSimulator.RemoveCube(cubeTypeData);
			}
		}
		return result;
	}

	private void BuildCubeMachine(MachineConnections cubeMachine)
	{
		// A fresh graph per build; when no connections were recorded, as with a one-cube machine,
		// the root gets an edge to itself so the graph still contains it.
		this._bindRootWithCubeInfo = new MeshEdgeGraph(this._cpFactory);
		if (MachineBuilder._connections.Count == 0)
		{
			int hashCode = this._rootCubeData.GetHashCode();
			NavVertex[] cubeTypeDatas = this._rootCubeData.shapes;
			this._bindRootWithCubeInfo.AddEdge(hashCode, cubeTypeDatas, hashCode, cubeTypeDatas);
		}
		// Connections are replayed newest first; each key splits back into holder hash (low half)
		// and neighbour hash (high half).
		for (int i = MachineBuilder._connections.Count - 1; i >= 0; i--)
		{
			ulong key = MachineBuilder._connections[i];
			int holderHash = (int)(key & 4294967295ul);
			int connectedHash = (int)(key >> 32);
			NavVertex[] holderCubeTypeDatas = MachineBuilder._dataByLocationHash[holderHash].shapes;
			NavVertex[] connectToHolderCubeTypeDatas = MachineBuilder._dataByLocationHash[connectedHash].shapes;
			this._bindRootWithCubeInfo.AddEdge(holderHash, holderCubeTypeDatas, connectedHash, connectToHolderCubeTypeDatas);
		}
		cubeMachine.GraphRecord = this._bindRootWithCubeInfo.Finish();
	}

	private void DetectIfHasMegaModule(MachineMap data, ref bool hasMegaModule)
	{
		// Clearing here removes what the previous build left in the shared maps.
		MachineBuilder._dataByLocationHash.Clear();
		MachineBuilder._holderByLocation.Clear();
		this.averagePositionSum = Vector3.zero;
		foreach (ScaleTable holder in data.GetCubes())
		{
			this.averagePositionSum += holder.gridLocation.ToVector3();
			MachineBuilder._holderByLocation[holder.gridLocation] = holder;
			uint typeId = holder.typeId;
			if (this._cubeConnector.IsMegaModule((CubeTypeID)typeId))
			{
				hasMegaModule = true;
			}
			HealLink node = new HealLink();
			BuffEntity cubeTypeData = new BuffEntity(node, this._cubeCatalog.CubeTypeDataOf((CubeTypeID)typeId).cubeData, holder.gridLocation, holder.rotation);
			cubeTypeData.dxm = this._cubeConnector.GetCubeArmourValue((CubeTypeID)typeId);
			cubeTypeData.dxn = this._cubeConnector.GetCubeArmourValue((CubeTypeID)typeId);
			cubeTypeData.usedIndex = holder.paletteIndex;
			node.SetTarget(cubeTypeData);
			node.wty = holder.aeii;
			int hashCode = cubeTypeData.AnchorPoint.GetHashCode();
			// Add throws if two cubes share a location hash; BuildCubes and FindCubeMachine later
			// look entries up by gridLocation hash, so this key has to equal that.
			MachineBuilder._dataByLocationHash.Add(hashCode, cubeTypeData);
			foreach (ConnectionPoint connectionPoint in node.GetConnectionPoints())
			{
				if (connectionPoint != null)
				{
					// Each connection point's offset is rotated into the cube's orientation and
					// added to its cell, e.g. offset (0,1,0) with no rotation from (5,5,5)
					// registers (5,6,5) as well.
					Vector3 vector = ScaleTable.RotationToQuaternion(holder.rotation) * connectionPoint.offset;
					Byte3 key = holder.gridLocation + new Byte3(vector);
					MachineBuilder._holderByLocation[key] = holder;
				}
			}
		}
		this.averagePositionSum = this.averagePositionSum / data.GetCubeCount();
	}

	private void BuildCubes(MachineMap data, PlayerMachineSet machineSimulator, TargetType targetType)
	{
		// Outside build mode the average's height is zeroed, so the root is measured against a
		// ground-level point: average (4,3,4) becomes (4,0,4), and a cube at (4,0,4) scores 0 and
		// beats one at (4,3,4), which scores 9.
		if (targetType != TargetType.BUILD)
		{
			this.averagePositionSum.y = 0f;
		}
		float nearestDistance = float.MaxValue;
		foreach (ScaleTable holder in data.GetCubes())
		{
			GameObject gameObject = null;
			int hashCode = holder.gridLocation.GetHashCode();
			BuffEntity cubeTypeData = MachineBuilder._dataByLocationHash[hashCode];
			GameObject pooledObject = null;
			// A new object is built unless the type is reused and one is already pooled; a reused
			// type's first object becomes the pool entry with its rotation reset, while each
			// non-reused object gets a CubeGridLocation recording its cell.
			if (!this._cubeCatalog.CubeTypeDataOf((CubeTypeID)holder.typeId).cubeData.isGoReused || !this.pooledGosByCubeTypeID.TryGetValue((CubeTypeID)holder.typeId, out pooledObject))
			{
				gameObject = this._cubeFactory.BuildCube((CubeTypeID)holder.typeId, MuzzleLocator.ToWorldPoint(holder.gridLocation, targetType), ScaleTable.RotationToQuaternion(holder.rotation), targetType);
				if (this._cubeCatalog.CubeTypeDataOf((CubeTypeID)holder.typeId).cubeData.isGoReused)
				{
					this.pooledGosByCubeTypeID.Add((CubeTypeID)holder.typeId, gameObject);
					gameObject.transform.localRotation = Quaternion.identity;
				}
				else
				{
					this.AddGridInfo(cubeTypeData, gameObject);
				}
			}
			else
			{
				gameObject = pooledObject;
			}
			cubeTypeData.SetInstance(gameObject.GetComponent<CubeInstance>());
			this.CreateCubeData(cubeTypeData, gameObject, targetType);
			machineSimulator.SetCell(holder.gridLocation, cubeTypeData, gameObject);
			machineSimulator.AddCube(cubeTypeData);
			float sqrMagnitude = (cubeTypeData.AnchorPoint.ToVector3() - this.averagePositionSum).sqrMagnitude;
			if (sqrMagnitude < nearestDistance)
			{
				this._rootCubeData = cubeTypeData;
				nearestDistance = sqrMagnitude;
			}
		}
	}

	private void CreateCubeData(BuffEntity cubeHolder, GameObject go, TargetType targetType)
	{
		Collider[] componentsInChildren = go.GetComponentsInChildren<Collider>(true);
		cubeHolder.shapes = new NavVertex[componentsInChildren.Length];
		bool isGoReused = cubeHolder.GetCube().isGoReused;
		// A reused object is shared by many cubes, so it is placed on this cube's cell and
		// rotation first, making collider.bounds this cube's world bounds, and its rotation is
		// reset at the end.
		if (isGoReused)
		{
			go.transform.position = MuzzleLocator.ToWorldPoint(cubeHolder.AnchorPoint, targetType);
			go.transform.localRotation = ScaleTable.RotationToQuaternion(cubeHolder.Rotation);
		}
		Vector3 vector = Vector3.zero;
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			NavVertex cubeData = new NavVertex();
			Collider collider = componentsInChildren[i];
			cubeData.jpz = collider.CompareTag(StringDecoder.GetString(28929519));
			cubeData.jqa = (collider is WheelCollider || collider.CompareTag(StringDecoder.GetString(28928531)));
			cubeData.jqb = collider.CompareTag(StringDecoder.GetString(28928580));
			cubeData.IsTrigger = collider.isTrigger;
			cubeData.WorldBounds = collider.bounds;
			cubeData.Shape = this.CreateGridShapeFromCollider(collider);
			cubeHolder.shapes[i] = cubeData;
			// Solid colliders on a non-reused object are removed once their data is copied: when
			// its object and children hold just two components, the Transform and this collider,
			// the whole object goes, otherwise only the collider. Colliders on a reused object
			// stay and move to the reusedCube layer.
			if (!cubeData.IsTrigger && !cubeData.jqa && !cubeData.jqb && !isGoReused)
			{
				if (collider.gameObject.GetComponentsInChildren<Component>(true).Length == 2)
				{
					UnityEngine.Object.Destroy(collider.gameObject);
				}
				else
				{
					UnityEngine.Object.Destroy(collider);
				}
			}
			else if (isGoReused)
			{
				collider.gameObject.layer = PhysicsLayers.reusedCube;
			}
			if (!cubeHolder.dxt)
			{
				// Shape positions are weighted by size magnitude, then divided by the collider
				// count: positions (0,0,0) and (2,0,0) with magnitudes 1 and 3 give (6,0,0)/2 =
				// (3,0,0).
				vector += cubeData.Shape.GetPosition() * cubeData.Shape.GetSize().magnitude;
			}
		}
		if (!cubeHolder.dxt)
		{
			if (componentsInChildren.Length > 0)
			{
				vector /= componentsInChildren.Length;
			}
			cubeHolder.dxu = vector;
		}
		if (isGoReused)
		{
			go.transform.localRotation = Quaternion.identity;
		}
	}

	private void AddGridInfo(BuffEntity originalData, GameObject cubeInstance)
	{
		CubeGridLocation cubeGridLocation = cubeInstance.AddComponent<CubeGridLocation>();
		cubeGridLocation.gridLocation = originalData.AnchorPoint;
	}

	/// <summary>
	/// Breadth-first walk from the root; only cubes that are reached are flagged Connected and added to
	/// connectedCubes, which decides what survives the bounds pass.
	/// </summary>
	private MachineConnections FindCubeMachine(PlayerMachineSet machineSimulator, FasterList<BuffEntity> connectedCubes)
	{
		MachineBuilder._connections.Clear();
		MachineBuilder._nodeByLocationHash.Clear();
		MachineBuilder._queue.Clear();
		MachineConnections cubeMachine = new MachineConnections();
		int rootHash = this._rootCubeData.AnchorPoint.GetHashCode();
		this._rootCubeData.Connected = true;
		// The root's health is set here; every other reached cube gets its health inside the loop.
		this._rootCubeData.Health = this._rootCubeData.CubeMaxHealth = this._cubeConnector.GetBaseCubeHealthValue((CubeTypeID)this._rootCubeData.GetCube().cubeType.ID);
		cubeMachine.RootNode = MachineBuilder.GetNode(rootHash);
		MachineBuilder._nodeByLocationHash.Add(rootHash, cubeMachine.RootNode);
		MachineBuilder._queue.Enqueue(cubeMachine.RootNode);
		connectedCubes.Add(cubeMachine.RootNode.GetTarget());
		while (MachineBuilder._queue.Count > 0)
		{
			HealLink cubeGridNode = MachineBuilder._queue.Dequeue();
			if (cubeGridNode == null || cubeGridNode.GetTarget() == null)
			{
				ErrorReporter.Report("event with CurrentCubeInfo = null", string.Empty, string.Empty, null);
			}
			int hashCode = cubeGridNode.GetTarget().AnchorPoint.GetHashCode();
			List<ConnectionPoint> list = cubeGridNode.GetConnectionPoints();
			for (int i = 0; i < list.Count; i++)
			{
				ConnectionPoint cp = list[i];
				ScaleTable cubeData;
				// A side is followed only if both cubes have matching points and the neighbour's
				// type can connect at all.
				if (!this.IsConnectPointConnected(cubeGridNode, cp, out cubeData) || !this._cubeConnector.Connects((CubeTypeID)cubeData.typeId))
				{
					continue;
				}
				int hashCode2 = cubeData.gridLocation.GetHashCode();
				int baseHealth = this.GetBaseCubeHealth(cubeData);
				// A base health of zero or less means the neighbour is skipped and its connection
				// is not recorded.
				if (baseHealth <= 0)
				{
					continue;
				}
				HealLink cubeGridNode2;
				// A cube seen for the first time is queued once, with the current cube as its
				// parent; a cube already seen is still joined and its connection recorded again,
				// so an edge can appear once from each side.
				if (!MachineBuilder._nodeByLocationHash.ContainsKey(hashCode2))
				{
					cubeGridNode2 = MachineBuilder.GetNode(hashCode2);
					MachineBuilder._queue.Enqueue(cubeGridNode2);
					cubeGridNode2.SetParent(cubeGridNode);
					MachineBuilder._nodeByLocationHash.Add(hashCode2, cubeGridNode2);
					cubeGridNode2.GetTarget().Connected = true;
					connectedCubes.Add(cubeGridNode2.GetTarget());
				}
				else
				{
					cubeGridNode2 = MachineBuilder._nodeByLocationHash[hashCode2];
				}
				cubeGridNode2.GetTarget().Health = baseHealth;
				cubeGridNode2.GetTarget().CubeMaxHealth = baseHealth;
				MachineConnections.Join(cubeGridNode, cubeGridNode2, cp);
				// E.g. holder hash 5 and neighbour hash 9 give the key (9 << 32) | 5.
				MachineBuilder._connections.Add((ulong)hashCode | (ulong)hashCode2 << 32);
			}
		}
		return cubeMachine;
	}

	private int GetBaseCubeHealth(ScaleTable cubeData)
	{
		return this._cubeConnector.GetBaseCubeHealthValue((CubeTypeID)cubeData.typeId);
	}

	private void CalculateBoundingBox(WeaponMount cubeInstance, PlayerMachineSet machineSimulator, ref Bounds finalBounds, TargetType targetType)
	{
		NavVertex[] cubeData = cubeInstance.GetRangeData().shapes;
		foreach (NavVertex cubeData2 in cubeData)
		{
			finalBounds.Encapsulate(cubeData2.WorldBounds);
			// For each shape not flagged jqb, every on-grid cell its bounds cover, other than the
			// cube's own cell and with no mount there, is claimed as a covered cell of this cube
			// and listed in ExtraCells.
			if (!cubeData2.jqb)
			{
				Int3 min;
				Int3 max;
				MuzzleLocator.GetCellRange(cubeData2.WorldBounds, targetType, out min, out max);
				for (int j = min.x; j <= max.x; j++)
				{
					for (int k = min.y; k <= max.y; k++)
					{
						for (int l = min.z; l <= max.z; l++)
						{
							Byte3 byte3 = new Byte3((byte)j, (byte)k, (byte)l);
							if (machineSimulator.IsOnGrid(new Int3(j, k, l)))
							{
								if (byte3 != cubeInstance.GetRangeData().AnchorPoint)
								{
									WeaponMount cubeInstance2 = machineSimulator.GetMount(byte3);
									if (cubeInstance2 == null)
									{
										machineSimulator.AddCoveredCell(byte3, cubeInstance.GetRangeData(), cubeInstance.GetCubeObject());
										cubeInstance.GetRangeData().ExtraCells.Add(byte3);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the link object stored on the cube's entity; an unknown hash makes the dictionary
	/// indexer throw.
	/// </summary>
	private static HealLink GetNode(int locationHashCode)
	{
		BuffEntity cubeTypeData = MachineBuilder._dataByLocationHash[locationHashCode];
		return cubeTypeData.GetLinks();
	}

	private bool IsConnectPointConnected(HealLink node, ConnectionPoint cp, out ScaleTable foundData)
	{
		foundData = null;
		BuffEntity cubeTypeData = node.GetTarget();
		// The point is first checked in the cube's unrotated frame, then direction and offset are
		// rotated to find the neighbouring cell, e.g. a cube at (2,2,2) with no rotation,
		// direction (1,0,0) and zero offset looks at (3,2,2).
		if (cubeTypeData.HasConnectionPoint(Quaternion.identity, cp.direction, cp.offset))
		{
			Quaternion quaternion = ScaleTable.RotationToQuaternion(cubeTypeData.Rotation);
			Vector3 vector = quaternion * cp.direction;
			Vector3 vector2 = quaternion * cp.offset;
			Vector3 v = cubeTypeData.AnchorPoint.ToVector3() + vector + vector2;
			Byte3 key = new Byte3(v);
			ScaleTable cubeData;
			if (MachineBuilder._holderByLocation.TryGetValue(key, out cubeData))
			{
				Quaternion quaternion2 = ScaleTable.RotationToQuaternion(cubeData.rotation);
				// The shared point is moved into the neighbour's own frame, and ConnectionRules
				// must accept it with the reversed world direction for foundData to be set.
				Vector3 vector3 = Quaternion.Inverse(quaternion2) * (v - cubeData.gridLocation.ToVector3());
				PersistentCubeData cubeData2 = this._cubeCatalog.CubeTypeDataOf((CubeTypeID)cubeData.typeId).cubeData;
				if (ConnectionRules.HasConnectionPoint(cubeData2, quaternion2, -vector, vector3))
				{
					foundData = cubeData;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Each of these Unity collider types gets its own shape; any other type, such as MeshCollider,
	/// falls back to WorldBoundsShape.
	/// </summary>
	private BoxShape CreateGridShapeFromCollider(Collider collider)
	{
		if (collider is SphereCollider)
		{
			return new SphereColliderShape(collider);
		}
		if (collider is CapsuleCollider)
		{
			return new CapsuleColliderShape(collider);
		}
		if (collider is BoxCollider)
		{
			return new ColliderBounds(collider);
		}
		if (collider is WheelCollider)
		{
			return new WheelColliderShape(collider);
		}
		return new WorldBoundsShape(collider);
	}
}
