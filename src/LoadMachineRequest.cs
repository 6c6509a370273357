/*
 * Loads a player or enemy machine, from a static cache when possible and from the server
 * otherwise. Inject must set machineId and isEnemy before Execute. If FirstBattleFlag's matching
 * garage dictionary already holds a model for the id, the answer is built from it at once.
 * Otherwise a server message is sent, HandleResponse writes the reply into that same dictionary,
 * and the answer is built from the cache again, so both paths produce the same data shape. The
 * class is also a task: Complete marks it done at progress 1 and calls every delegate attached
 * with OnComplete.
 */
using System;
using System.Text;
using PlayerIOClient;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

sealed class LoadMachineRequest : ServiceRequestBase, InputSelectOption, IAnswerOnComplete<machineData>, IServiceRequest<MachineCreationData>, IServiceRequest, IAbstractTask, ITask
{
    uint machineId;
    bool isEnemy;
    /// <summary>
    /// Multicast delegate built up by OnComplete; it stays null until something is attached.
    /// </summary>
    Action<bool> completeCallback;
    /// <summary>
    /// Set only by Complete and never cleared.
    /// </summary>
    bool done;
    float progressValue;

    public LoadMachineRequest() : base(ErrorCode2.LOAD_MACHINE)
    {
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

    public IServiceRequest SetAnswer(IServiceAnswer<machineData> answer)
    {
        this.answer = answer;
        return this;
    }

    public void Inject(MachineCreationData idata)
    {
        machineId = idata.machineId;
        // isEnemy picks which cache is read and written: opponentGarageData when true, garageData
        // when false.
        isEnemy = idata.isEnemy;
    }

    override public void Execute()
    {
        // feature: don't call server if the data is in cache
        if ((!isEnemy && (FirstBattleFlag.garageData.ContainsKey(machineId) && FirstBattleFlag.garageData[machineId].machineModel != null)) || (isEnemy && (FirstBattleFlag.opponentGarageData.ContainsKey(machineId) && FirstBattleFlag.opponentGarageData[machineId].machineModel != null)))
        {
            // Cache hit example: player machine 7 whose garageData[7] has a model is answered and
            // completed here, synchronously, with no message sent.
            AnswerFromCache(answer as IServiceAnswer<machineData>);
            Complete();
            return;
        }
        // A cache miss, or an entry without a model, falls through to the normal send path.
        base.Execute();
    }

    override protected Message BuildRequestMessage()
    {
        Message msg = Message.Create(StringDecoder.GetString(28932834));
        // Field order matters to the server: machine id first, then the enemy flag.
        msg.Add(machineId);
        msg.Add(isEnemy);
        return msg;
    }

    /// <summary>
    /// Reads from the cache entry for machineId, so that entry must exist; both callers guarantee
    /// this when it runs.
    /// </summary>
    void AnswerFromCache(IServiceAnswer<machineData> answer)
    {
        // With no success handler nothing is built, and the cache is not touched.
        if (answer != null && answer.succeed != null)
        {
            machineData data = new machineData();
            data.machprofID = machineId;
            if (isEnemy)
            {
                data.mmod = new MachineModel(FirstBattleFlag.opponentGarageData[machineId].machineModel);
                data.robottier = FirstBattleFlag.opponentGarageData[machineId].robotTier;
                data.pointsDedicatedToRobot = FirstBattleFlag.opponentGarageData[machineId].cubesNumber;
                data.robotarmourtier = FirstBattleFlag.opponentGarageData[machineId].robotArmourTier;
                data.currentWepCat = FirstBattleFlag.opponentGarageData[machineId].weaponCategory;
                data.roboclass = FirstBattleFlag.opponentGarageData[machineId].roboclass;
            }
            else
            {
                data.mmod = new MachineModel(FirstBattleFlag.garageData[machineId].machineModel);
                data.robottier = FirstBattleFlag.garageData[machineId].robotTier;
                data.pointsDedicatedToRobot = FirstBattleFlag.garageData[machineId].cubesNumber;
                data.robotarmourtier = FirstBattleFlag.garageData[machineId].robotArmourTier;
                data.currentWepCat = FirstBattleFlag.garageData[machineId].weaponCategory;
                data.roboclass = FirstBattleFlag.garageData[machineId].roboclass;
            }
            answer.succeed(data);
        }
    }

    override protected void HandleResponse(Message message)
    {
        // Reply fields are read by index: 0 id, 2 model bytes, 3 tier, 4 cube count, 5 armour
        // tier, 6 weapon category as uint, 7 robot class as int.
        uint id = message.GetUInt(0U);
        MachineModel mmod;
        uint robottier;
        uint pointsDedicatedToRobot;
        uint robotarmourtier;
        WeaponCategory currentWepCat;
        RobotClass roboclass;
        mmod = new MachineModel(message.GetByteArray(2U));
        robottier = message.GetUInt(3U);
        pointsDedicatedToRobot = message.GetUInt(4U);
        robotarmourtier = message.GetUInt(5U);
        currentWepCat = (WeaponCategory)message.GetUInt(6U);
        roboclass = (RobotClass)message.GetInt(7U);
        if (isEnemy)
        {
            // Creates the slot when it is missing, so the field writes below cannot fail on an
            // absent key.
            if (!FirstBattleFlag.opponentGarageData.ContainsKey(id))
            {
                FirstBattleFlag.opponentGarageData.Add(id, new GarageSlotData());
            }
            // Overwrites every field, so a cached entry always matches the latest reply.
            FirstBattleFlag.opponentGarageData[id].machineModel = mmod;
            FirstBattleFlag.opponentGarageData[id].robotTier = robottier;
            FirstBattleFlag.opponentGarageData[id].cubesNumber = pointsDedicatedToRobot;
            FirstBattleFlag.opponentGarageData[id].robotArmourTier = robotarmourtier;
            FirstBattleFlag.opponentGarageData[id].weaponCategory = currentWepCat;
            FirstBattleFlag.opponentGarageData[id].roboclass = roboclass;
        }
        else
        {
            if (!FirstBattleFlag.garageData.ContainsKey(id))
            {
                FirstBattleFlag.garageData.Add(id, new GarageSlotData());
            }
            // The player's machine gets an empty colour map, set on both the model and the slot.
            byte[] colorMap = new byte[0];
            mmod.SetColorData(colorMap);

            FirstBattleFlag.garageData[id].machineModel = mmod;
            FirstBattleFlag.garageData[id].robotTier = robottier;
            FirstBattleFlag.garageData[id].cubesNumber = pointsDedicatedToRobot;
            FirstBattleFlag.garageData[id].robotArmourTier = robotarmourtier;
            FirstBattleFlag.garageData[id].weaponCategory = currentWepCat;
            FirstBattleFlag.garageData[id].roboclass = roboclass;
            FirstBattleFlag.garageData[id].colorMap = colorMap;
        }
        // The answer is deferred through onSuccess, but the task is marked complete right away in
        // this same call.
        onSuccess = InvokeAnswer;
        Complete();
    }

    void Complete()
    {
        // The argument is always true; nothing here ever reports an unsuccessful finish.
        SetDone(true);
        SetProgress(1f);
        // Needed because completeCallback stays null until the first OnComplete call.
        if (completeCallback != null)
        {
            completeCallback(true);
        }
    }

    public IAbstractTask OnComplete(Action<bool> completeDelegate) // This method is the mean to attach code to the termination of the task execution, whether it completed or not
    {
        // += adds each delegate alongside earlier ones rather than replacing them.
        completeCallback += completeDelegate;
        return this;
    }

    void InvokeAnswer()
    {
        // Runs after HandleResponse has filled the cache, so this rebuilds the answer from the
        // freshly stored entry.
        AnswerFromCache(answer as IServiceAnswer<machineData>);
    }
}
