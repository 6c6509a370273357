/// <summary>
/// Base of the requests to the social server about the player's own chat: a PhotonRequestBase whose
/// failure is titled by its social operation.
/// </summary>
internal abstract class UserRequestBase : PhotonRequestBase
{
    protected UserRequestBase(SocialOperationCode failure, int retries) : base("social", failure.ToString())
    {
    }
}
