/*
 * When dependencies are injected, passes its two corner transforms and its texture to the minimap
 * services.
 */
using Svelto.IoC;
using UnityEngine;


public class MinimapLevelData : MonoBehaviour, IInjectionAware
{
    #region Attributes

    public Transform bottomRight;
    public Transform topLeft;
    public Texture minimapTexture;

    #endregion

    #region Properties

    #endregion

    #region Functions

    /// <summary>
    /// Runs after the [Inject] properties are set, so both services are available. bottomRight and
    /// topLeft must be assigned, and go as positions to MinimapService and as transforms to
    /// MinimapBoundsService, in that order.
    /// </summary>
    void IInjectionAware.OnDependenciesInjected()
    {
        MinimapService.SetBounds(bottomRight.position, topLeft.position);
        MinimapService.SetTexture(minimapTexture);
        MinimapBoundsService.UpdateMinimap(bottomRight, topLeft);
    }

    [Inject]
    internal IMinimapService MinimapService { private get; set; }

    [Inject]
    internal IMinimapBoundsService MinimapBoundsService { get; set; }

    #endregion
}
