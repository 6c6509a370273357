using System;

namespace Mothership
{
    /// <summary>
    /// The cube gun's cube type (the first one) and palette colour.
    /// </summary>
    internal sealed class CubeHolder : ICubeHolder
    {
        private byte _paletteId;

        public event Action OnChanged = delegate { };

        public CubeTypeID selectedCube
        {
            get { return (CubeTypeID)1; }
        }

        public byte currentPaletteId
        {
            get { return _paletteId; }
            set
            {
                _paletteId = value;
                OnChanged();
            }
        }
    }
}
