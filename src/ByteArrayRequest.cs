/*
 * Answers right away with a copy of the session's stored character input bytes; no network message
 * is involved.
 */
using System;
using UnityEngine;
using Svelto.ServiceLayer;

sealed class ByteArrayRequest : CloneNetworkedMultipleInputRequest, IAnswerOnComplete<byte[]>, IServiceRequest
{
    IServiceAnswer<byte[]> answer;

    public IServiceRequest SetAnswer(IServiceAnswer<byte[]> serviceAnswer)
    {
        answer = serviceAnswer;
        return this;
    }

    public void Execute()
    {
        // answer must be set before Execute, otherwise this dereference throws.
        if (answer.succeed != null)
        {
            // The receiver gets its own array, so changing it leaves
            // SessionStorage.characterInputs untouched.
            byte[] copy = new byte[SessionStorage.characterInputs.Length];
            Array.Copy(SessionStorage.characterInputs, copy, SessionStorage.characterInputs.Length);
            if (answer.succeed != null)
            {
                answer.succeed(copy);
            }
        }
    }
}
