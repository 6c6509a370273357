using System;

namespace Mothership
{
    /// <summary>
    /// What the build mode's cube gun holds: the cube type it places and the palette colour it
    /// paints with; a change of colour is announced.
    /// </summary>
    internal interface ICubeHolder
    {
        event Action OnChanged;

        CubeTypeID selectedCube { get; }

        byte currentPaletteId { get; set; }
    }
}
