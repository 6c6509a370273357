/*
 * Sends a robot validation operation, code 30, with no parameters. When a response arrives it
 * calls the answer's success handler, passing no data.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using UnityEngine;

sealed class ValidateRobotRequest : AutoRegenRequestBase, GarageValidationRequest, IAnswerOnComplete, IServiceRequest
{
    public ValidateRobotRequest() : base(ErrorCode2.VALIDATE_ROBOT, 0)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer answer)
    {
        this.answer = answer;
        return this;
    }

    override protected byte GetOperationCode() // Gets the code identifying the operation to be performed.
    {
        return 30;
    }

    override protected OperationRequest CreateOperationRequest()
    {
        // The parameter dictionary is empty but present: the request carries only its operation
        // code.
        return new OperationRequest()
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode()
        };
    }

    override protected void HandleResponse(OperationResponse response)
    {
        // The response contents are never inspected; reaching HandleResponse alone counts as
        // success.
        IServiceAnswer answer = this.answer as IServiceAnswer;
        // Without a matching answer or success handler the response is dropped silently.
        if (answer != null && answer.succeed != null)
        {
            answer.succeed();
        }
    }
}
