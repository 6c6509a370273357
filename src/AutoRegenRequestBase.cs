/// <summary>
/// Base of the requests sent as Photon operations to the game services; a failure carries the
/// texts of the request's error code. A delivery that HandleResponse leaves in onAnswered runs
/// right after it.
/// </summary>
internal abstract class AutoRegenRequestBase : PhotonRequestBase
{
    protected System.Action onAnswered;

    protected AutoRegenRequestBase(ErrorCode2 errorCode, int retries) : base("services", Localizer<LocalizedKey>.GetInstance().GetTitle(errorCode))
    {
    }

    protected override void Answered()
    {
        if (onAnswered != null)
        {
            onAnswered();
        }
    }
}
