internal sealed class ShotInfo {
    public bool isHit;

    public bool isStopped;

    public bool isStarting;

    public bool isVisible;

    public bool isBlocked;

    public bool isLocal;

    public TargetType targetType;
}
