using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

/// <summary>
/// Base of the requests sent as Photon operations. Execute sends CreateOperationRequest to the
/// service; a successful response goes to HandleResponse on a later frame, then onSuccess runs if
/// HandleResponse set it; a failed one goes to the answer's failed action. Before signing in, every
/// request fails as not connected.
/// </summary>
internal abstract class PhotonRequestBase
{
    private readonly string _service;
    private readonly string _failureTitle;

    protected object answer;
    protected Action onSuccess;

    protected PhotonRequestBase(ResponseCodes failure, int retries) : this("social", failure.ToString())
    {
    }

    protected PhotonRequestBase(string service, string failureTitle)
    {
        _service = service;
        _failureTitle = failureTitle;
    }

    protected abstract byte GetOperationCode();

    protected abstract OperationRequest CreateOperationRequest();

    protected abstract void HandleResponse(OperationResponse response);

    public virtual void Execute()
    {
        string userId = ConnectionManager.GetInstance().GetUserId();
        OperationResponse response = userId == null
            ? new OperationResponse { ReturnCode = -1, DebugMessage = new NotConnectedException().Message }
            : Server.GameServer.HandleOperation(_service, userId, CreateOperationRequest());
        Server.GameServer.Later(() =>
        {
            if (response.ReturnCode == 0)
            {
                HandleResponse(response);
                if (onSuccess != null)
                {
                    onSuccess();
                }
                return;
            }
            Utility.Console.LogError(_failureTitle + ": " + response.DebugMessage);
            ServiceRequestBase.TellFailed(answer, new ServiceBehaviour(_failureTitle, response.DebugMessage));
        });
    }
}
