/*
 * Sends a serial key to the server and turns the reply into a SerialKeyResult holding experience
 * and rank. The key comes from the constructor or from Inject and must be set before
 * BuildRequestMessage runs. HandleResponse does not call the answer; it stores InvokeSuccess from
 * a small state object in onSuccess, and that call reaches the answer later.
 */
using System.Text;
using PlayerIOClient;
using Svelto.ServiceLayer;
using UnityEngine;

sealed class ApplySerialKeyRequest : ServiceRequestBase, IServiceRequest<string>, IAnswerOnComplete<SerialKeyResult>, IApplySerialKeyRequest, IServiceRequest
{
    string serial;

    public ApplySerialKeyRequest(string serial) : base(ErrorCode2.APPLY_SERIAL_KEY, 0)
    {
        this.serial = serial;
    }

    public ApplySerialKeyRequest() : base(ErrorCode2.APPLY_SERIAL_KEY, 0)
    {
    }

    override protected Message BuildRequestMessage()
    {
        Message msg = Message.Create(StringDecoder.GetString(28933942));
        // The message carries one field, the serial string.
        msg.Add(serial);
        return msg;
    }

    override protected void HandleResponse(Message message)
    {
        ResponseCallbackState state = new ResponseCallbackState();
        state.owner = this;
        // Reply layout: index 0 is the experience as a float, index 1 the rank as a string.
        float experience = message.GetFloat(0U);
        string rank = message.GetString(1U);
        state.result = new SerialKeyResult { experience = experience, rank = rank };
        onSuccess = state.InvokeSuccess;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<SerialKeyResult> answer)
    {
        this.answer = answer;
        return this;
    }

    public void Inject(string serial)
    {
        this.serial = serial;
    }

    /// <summary>
    /// Keeps the parsed result together with its request, so the deferred success call can reach
    /// both.
    /// </summary>
    sealed class ResponseCallbackState
    {
        internal SerialKeyResult result;
        internal ApplySerialKeyRequest owner;

        internal void InvokeSuccess()
        {
            // The answer is read when the callback fires, not when the response arrives. It is
            // skipped if it is not a SerialKeyResult answer or has no success handler.
            IServiceAnswer<SerialKeyResult> answer = owner.answer as IServiceAnswer<SerialKeyResult>;
            if (answer != null && answer.succeed != null)
            {
                answer.succeed(result);
            }
        }
    }
}
