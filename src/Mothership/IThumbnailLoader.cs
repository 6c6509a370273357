using System;
using UnityEngine;

namespace Mothership
{
    /// <summary>
    /// Makes robot thumbnails and tells its listeners when one is ready.
    /// </summary>
    internal interface IThumbnailLoader
    {
        void RegisterOnThumbnailReady(Action<UniqueSlotIdentifier, Texture2D> listener);

        void RequestThumbnail(UniqueSlotIdentifier slotId);
    }
}
