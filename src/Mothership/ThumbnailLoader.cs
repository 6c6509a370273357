using System;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

namespace Mothership
{
    /// <summary>
    /// Makes a bay's thumbnail from its robot, loaded by id: a view from above, one pixel a column
    /// of cells in the colour of its highest cube.
    /// </summary>
    internal sealed class ThumbnailLoader : IThumbnailLoader
    {
        private const int Size = 32;

        private Action<UniqueSlotIdentifier, Texture2D> _onReady = delegate { };

        [Inject]
        internal IServiceRequestFactory RequestFactory { private get; set; }

        public void RegisterOnThumbnailReady(Action<UniqueSlotIdentifier, Texture2D> listener)
        {
            _onReady += listener;
        }

        // The slot's identifier is the bay's group and its robot's id.
        public void RequestThumbnail(UniqueSlotIdentifier slotId)
        {
            uint machineId = uint.Parse(slotId.ToString().Split('_')[1]);
            RequestFactory.Create<LoadMachineRequest, MachineCreationData>(new MachineCreationData(machineId, false)).SetAnswer(new ServiceAnswer<machineData>(machine =>
                RequestFactory.Create<LoadColorPaletteRequest>().SetAnswer(new ServiceAnswer<ColorPaletteData>(palette =>
                    _onReady(slotId, Render(machine.mmod, palette)))).Execute())).Execute();
        }

        /// <summary>
        /// A shop robot's thumbnail, by its link (the robot's id), made as a bay's is.
        /// </summary>
        public void LoadThumbnail(string link, Action<Texture2D> onLoaded, Garage.Thumbnail.ThumbnailType type)
        {
            RequestFactory.Create<LoadShopRobotRequest, uint>(uint.Parse(link)).SetAnswer(new ServiceAnswer<ByteBlobPair>(robot =>
                RequestFactory.Create<LoadColorPaletteRequest>().SetAnswer(new ServiceAnswer<ColorPaletteData>(palette =>
                    onLoaded(Render(new MachineModel(robot.modelData), palette)))).Execute())).Execute();
        }

        private static Texture2D Render(MachineModel model, ColorPaletteData palette)
        {
            var pixels = new Color32[Size * Size];
            var heights = new Dictionary<int, int>();
            foreach (ScaleTable cube in model.GetMachineMap().GetCubes())
            {
                int pixel = cube.gridLocation.z * Size + cube.gridLocation.x;
                int height;
                if (cube.gridLocation.x < Size && cube.gridLocation.z < Size && (!heights.TryGetValue(pixel, out height) || cube.gridLocation.y >= height))
                {
                    heights[pixel] = cube.gridLocation.y;
                    pixels[pixel] = palette[cube.paletteIndex].diffuse;
                }
            }
            var texture = new Texture2D(Size, Size, TextureFormat.RGBA32, false);
            texture.SetPixels32(pixels);
            texture.Apply();
            return texture;
        }
    }
}
