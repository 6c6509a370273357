using System;
using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Base of the requests sent as PlayerIO messages. Execute sends BuildRequestMessage over a router
/// of its own; the reply goes to HandleResponse, then onSuccess runs if HandleResponse set it. A
/// failure reaches the answer's failed action with the texts of the request's error code.
/// </summary>
internal abstract class ServiceRequestBase
{
    private readonly ErrorCode2 _errorCode;

    protected object answer;
    protected Action onSuccess;

    protected ServiceRequestBase(ErrorCode2 errorCode) : this(errorCode, 0)
    {
    }

    protected ServiceRequestBase(ErrorCode2 errorCode, int retries)
    {
        _errorCode = errorCode;
    }

    protected abstract Message BuildRequestMessage();

    protected abstract void HandleResponse(Message response);

    public virtual void Execute()
    {
        Message request = BuildRequestMessage();
        ConnectionManager.GetInstance().RequestRouter(router =>
        {
            router.RegisterHandlers(new[] { request.Type }, (sender, reply) =>
            {
                if (reply.Type != request.Type)
                {
                    Fail(reply.GetString(0));
                    return;
                }
                HandleResponse(reply);
                if (onSuccess != null)
                {
                    onSuccess();
                }
            });
            router.SendMessage(request, error => Fail(error.Message));
        }, (error, reconnect) => Fail(error.Message));
    }

    protected void Fail(string reason)
    {
        Utility.Console.LogError(_errorCode + ": " + reason);
        TellFailed(answer, new ServiceBehaviour(Localizer<LocalizedKey>.GetInstance().GetTitle(_errorCode), reason));
    }

    // Calls the failed action of an answer of any result type, if the request has an answer that has one.
    internal static void TellFailed(object answer, ServiceBehaviour failure)
    {
        object failed = answer == null ? null : answer.GetType().GetProperty("failed").GetValue(answer);
        if (failed != null)
        {
            ((Action<ServiceBehaviour>)failed)(failure);
        }
    }
}
