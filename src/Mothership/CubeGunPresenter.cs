using Svelto.IoC;
using Svelto.ServiceLayer;

namespace Mothership
{
    /// <summary>
    /// Keeps the cube gun's view up to date: the cubes left of the type it holds, and its preview
    /// cube in the palette colour it paints with, red when no cube is left.
    /// </summary>
    internal sealed class CubeGunPresenter
    {
        private CubeGunView _view;
        private CubeColorUpdater _preview;
        private ColorPaletteData _palette;

        [Inject]
        internal ICubeInventory Inventory { private get; set; }

        [Inject]
        internal ICubeHolder CubeHolder { private get; set; }

        [Inject]
        internal IServiceRequestFactory RequestFactory { private get; set; }

        public void Register(CubeGunView view)
        {
            _view = view;
            _preview = view.GetComponentsInChildren<CubeColorUpdater>(true)[0];
            Inventory.SubscribeCountChanged((cube, count) => Refresh());
            Inventory.SubscribeRefresh(Refresh);
            CubeHolder.OnChanged += Refresh;
            RequestFactory.Create<LoadColorPaletteRequest>().SetAnswer(new ServiceAnswer<ColorPaletteData>(palette =>
            {
                _palette = palette;
                Refresh();
            })).Execute();
            Refresh();
        }

        private void Refresh()
        {
            uint cubesLeft = Inventory.GetCount(CubeHolder.selectedCube);
            _view.SetNumCubesLeft(cubesLeft);
            if (_palette != null)
            {
                _preview.SetColor(_palette[CubeHolder.currentPaletteId]);
            }
            _preview.isValid = cubesLeft > 0;
        }
    }
}
