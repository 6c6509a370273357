/// <summary>
/// Base of the requests sent as Photon operations to the game services; a failure carries the
/// texts of the request's error code.
/// </summary>
internal abstract class AutoRegenRequestBase : PhotonRequestBase
{
    protected AutoRegenRequestBase(ErrorCode2 errorCode, int retries) : base("services", Localizer<LocalizedKey>.GetInstance().GetTitle(errorCode))
    {
    }
}
