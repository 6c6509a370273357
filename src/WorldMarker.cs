internal sealed class WorldMarker {
    public UnityEngine.Transform anchorTransform;

    public UISprite iconSprite;

    public UnityEngine.Vector3 offset;

    public WorldMarker(UnityEngine.Transform wayfinderRect, UISprite wayfinderIcon, UnityEngine.Vector3 wayfinderPosition) {
        this.anchorTransform = wayfinderRect;
        this.iconSprite = wayfinderIcon;
        this.offset = wayfinderPosition;
    }
}
