using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

namespace Mothership
{
    /// <summary>
    /// The robot of the current bay in build mode: built cube by cube under this object, each cube
    /// pickable by the crosshair, its meshes merged into palette meshes. With the paint tool,
    /// firing at a cube paints it in the cube gun's colour; the meshes are rebuilt and the robot's
    /// colours saved.
    /// </summary>
    internal sealed class MachineEditor : MonoBehaviour, IInjectionAware, EditingInputBase, IInputComponent, IComponent
    {
        private readonly FasterList<PaletteMeshCube> _cubes = new FasterList<PaletteMeshCube>();
        private uint _machineId;
        private MachineModel _model;
        private ColorPaletteData _palette;
        private GameObject _robot;

        [Inject]
        internal IServiceRequestFactory RequestFactory { private get; set; }

        [Inject]
        internal ViewStateService GarageEvents { private get; set; }

        [Inject]
        internal ICubeCatalog CubeCatalog { private get; set; }

        [Inject]
        internal ICubeDamageTable CubeDamageTable { private get; set; }

        [Inject]
        internal PlayerMachineSet MachineSet { private get; set; }

        [Inject]
        internal CubeSelection Selection { private get; set; }

        [Inject]
        internal ICubeHolder CubeHolder { private get; set; }

        [Inject]
        internal EditingToolSwitcher ToolSwitcher { private get; set; }

        [Inject]
        internal ICursorMode CursorMode { private get; set; }

        void IInjectionAware.OnDependenciesInjected()
        {
            GarageEvents.AddGarageSlotChangedListener(Load);
        }

        private void Load(GarageSlotDependency slot)
        {
            _machineId = slot.machineId;
            RequestFactory.Create<LoadMachineRequest, MachineCreationData>(new MachineCreationData(slot.machineId, false)).SetAnswer(new ServiceAnswer<machineData>(machine =>
                RequestFactory.Create<LoadColorPaletteRequest>().SetAnswer(new ServiceAnswer<ColorPaletteData>(palette =>
                {
                    _palette = palette;
                    Build(machine.mmod);
                })).Execute())).Execute();
        }

        private void Build(MachineModel model)
        {
            if (_robot != null)
            {
                Destroy(_robot);
            }
            _model = model;
            _robot = new GameObject("Robot");
            _robot.transform.SetParent(transform, false);
            MachineSet.Clear();
            MachineSet.SetCurrentMachineModel(model);
            _cubes.Clear();
            var connected = new FasterList<BuffEntity>();
            var builder = new MachineBuilder(new CubeFactory(_robot.transform, CubeCatalog, new Svelto.Context.GameObjectFactory()), CubeCatalog, CubeDamageTable, new Dictionary<CubeTypeID, GameObject>(), new GraphContext());
            builder.BuildMachine(model.GetMachineMap(), MachineSet, new MachineInfo(), connected, TargetType.BUILD);
            for (int i = 0; i < connected.Count; i++)
            {
                // Each cube gets a box and a still body of its own, so the crosshair finds its cell.
                GameObject cube = MachineSet.GetMount(connected[i].AnchorPoint).GetCubeObject();
                cube.layer = PhysicsLayers.interactable;
                cube.AddComponent<BoxCollider>();
                cube.AddComponent<Rigidbody>().isKinematic = true;
                _cubes.Add(new PaletteMeshCube(cube.transform, connected[i]));
            }
            GameObject combined = PaletteMeshBuilder.BuildChunkObject(_palette, _robot.transform, _cubes, TargetType.BUILD);
            Utility.Console.Log("Build mode: robot " + _machineId + " built, " + _cubes.Count + " cubes in " + combined.GetComponentsInChildren<MeshFilter>(true).Length + " palette meshes, colours " + string.Join(" ", ColorMap()));
        }

        // The robot's colours, a palette index a cube in layout order.
        private byte[] ColorMap()
        {
            var colorMap = new List<byte>();
            foreach (ScaleTable layoutCube in _model.GetMachineMap().GetCubes())
            {
                colorMap.Add(layoutCube.paletteIndex);
            }
            return colorMap.ToArray();
        }

        public void HandleEditingInput(InputEditingData input)
        {
            BuffEntity cube = Selection.GetHighlightedKube();
            if (input[EditingInputAxis.FIRE] > 0.5f && cube != null && CursorMode.currentMode == Mode.Lock && ToolSwitcher.GetCurrentTool() == EditingToolSwitcher.EditingTool.Paint)
            {
                Paint(cube, CubeHolder.currentPaletteId);
            }
        }

        private void Paint(BuffEntity cube, byte paletteId)
        {
            cube.usedIndex = paletteId;
            foreach (ScaleTable layoutCube in _model.GetMachineMap().GetCubes())
            {
                if (layoutCube.gridLocation == cube.AnchorPoint)
                {
                    layoutCube.paletteIndex = paletteId;
                }
            }
            ChunkMeshUpdater meshes = _robot.GetComponent<ChunkMeshUpdater>();
            foreach (MeshFilter combined in meshes.chunkCombined.GetComponentsInChildren<MeshFilter>(true))
            {
                Destroy(combined.gameObject);
            }
            PaletteMeshBuilder.ClearCaches();
            PaletteMeshBuilder.RebuildChunkMesh(_palette, meshes.chunkCombined, meshes, _cubes, TargetType.BUILD);
            Utility.Console.Log("Build mode: cube " + cube.AnchorPoint.ToVector3() + " painted in colour " + paletteId);
            RequestFactory.Create<ISaveMachineColorRequest, MachineColorData>(new MachineColorData(_machineId, ColorMap())).SetAnswer(new ServiceAnswer(() =>
                Utility.Console.Log("Build mode: colours of robot " + _machineId + " saved"), null)).Execute();
        }
    }
}
