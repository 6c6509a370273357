using System;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

/// <summary>
/// Sends a machine's colour data, mirrors it into the player's own garage cache, and also acts as
/// a task that completes on the response.
/// </summary>
sealed class SaveMachineColorRequest : AutoRegenRequestBase, IServiceRequest<MachineColorData>, ISaveMachineColorRequest, IAnswerOnComplete, IServiceRequest, IAbstractTask, ITask
{
    uint machineId;
    byte[] colorData;
    Action<bool> completeCallback;
    bool done;
    float progressValue;
    static Action<bool> noOp;

    public SaveMachineColorRequest() : base(ErrorCode2.SAVE_MACHINE_COLOR, 0)
    {
        // One shared empty delegate, so OnComplete can always use += and the call needs no null
        // check.
        if (noOp == null)
        {
            noOp = (completed) => { };
        }
        completeCallback = noOp;
    }

    public bool isDone
    {
        get
        {
            return done;
        }
    }

    void SetDone(bool value)
    {
        done = value;
    }

    public float progress
    {
        get
        {
            return progressValue;
        }
    }

    void SetProgress(float value)
    {
        progressValue = value;
    }

    public IAbstractTask OnComplete(Action<bool> completeDelegate) // This method is the mean to attach code to the termination of the task execution, whether it completed or not
    {
        completeCallback += completeDelegate;
        return this;
    }

    override protected byte GetOperationCode() // Gets the code identifying the operation to be performed.
    {
        return 32;
    }

    public override void Execute() // Runs the operation.
    {
        base.Execute();
    }

    override protected OperationRequest CreateOperationRequest()
    {
        var request = new OperationRequest();
        request.OperationCode = GetOperationCode();
        var parameters = new Dictionary<byte, object>();
        // The server expects the machine id as a string.
        parameters[31] = machineId.ToString();
        parameters[33] = colorData;
        request.Parameters = parameters;
        return request;
    }

    public IServiceRequest SetAnswer(IServiceAnswer answer)
    {
        this.answer = answer;
        return this;
    }

    public void Inject(MachineColorData idata)
    {
        machineId = idata.machineId;
        colorData = idata.colorData;
    }

    override protected void HandleResponse(OperationResponse response)
    {
        IServiceAnswer answer = this.answer as IServiceAnswer;
        // Throws KeyNotFoundException unless the machine was loaded into garageData first.
        FirstBattleFlag.garageData[machineId].colorMap = colorData;

        if (answer != null && answer.succeed != null)
        {
            answer.succeed();
        }
        // Progress and the callbacks are set before done, so anything polling isDone sees the
        // finished state.
        SetProgress(1f);
        completeCallback(true);
        SetDone(true);
    }
}
