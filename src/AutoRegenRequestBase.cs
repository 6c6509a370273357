using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

/// <summary>
/// Base of the requests sent as Photon operations to the game services. Execute sends
/// CreateOperationRequest; a successful response goes to HandleResponse on a later frame, a failed
/// one to the answer's failed action with the texts of the request's error code.
/// </summary>
internal abstract class AutoRegenRequestBase
{
    private readonly ErrorCode2 _errorCode;

    protected object onComplete;

    protected AutoRegenRequestBase(ErrorCode2 errorCode, int retries)
    {
        _errorCode = errorCode;
    }

    protected abstract byte GetOperationCode();

    protected abstract OperationRequest CreateOperationRequest();

    protected abstract void HandleResponse(OperationResponse response);

    public virtual void Execute()
    {
        OperationResponse response = Server.GameServer.HandleOperation(ConnectionManager.GetInstance().GetUserId(), CreateOperationRequest());
        Server.GameServer.Later(() =>
        {
            if (response.ReturnCode == 0)
            {
                HandleResponse(response);
                return;
            }
            Utility.Console.LogError(_errorCode + ": " + response.DebugMessage);
            object failed = onComplete == null ? null : onComplete.GetType().GetProperty("failed").GetValue(onComplete);
            if (failed != null)
            {
                ((Action<ServiceBehaviour>)failed)(new ServiceBehaviour(Localizer<LocalizedKey>.GetInstance().GetTitle(_errorCode), response.DebugMessage));
            }
        });
    }
}
