/*
 * Gets the garage slot limit from the server once and caches it in
 * FirstBattleFlag.CachedSlotLimit. Later Execute calls answer straight from the cache without
 * sending a request. HandleResponse stores the value and sets onSuccess to pass it to the answer's
 * succeed callback.
 */
using System;
using Svelto.ServiceLayer;

internal sealed class LoadGarageSlotLimitRequest : ServiceRequestBase, IAnswerOnComplete<uint>, IAnswerableRequest, IServiceRequest {
    public LoadGarageSlotLimitRequest() :
    base(ErrorCode2.LOAD_GARAGE_SLOT_LIMIT) {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<uint> answer) {
        this.answer = answer;
        return this;
    }

    public override void Execute() {
        IServiceAnswer<uint> response;
        uint? globalSlotLimit = FirstBattleFlag.CachedSlotLimit;
        if(!globalSlotLimit.HasValue) {
            base.Execute();
        } else {
            // The cached path calls succeed without a null check, so SetAnswer must have supplied
            // an answer with succeed set.
            response = answer as IServiceAnswer<uint>;
            Action<uint> success = response.succeed;
            success(globalSlotLimit.Value);
        }
    }

    protected override PlayerIOClient.Message BuildRequestMessage() {
        return PlayerIOClient.Message.Create(StringDecoder.GetString(28932633), new object[0]);
    }

    protected override void HandleResponse(PlayerIOClient.Message message) {
        uint globalSlotLimitLocal = message.GetUInt(0u);
        FirstBattleFlag.CachedSlotLimit = globalSlotLimitLocal;
        onSuccess = () => {
            IServiceAnswer<uint> response = answer as IServiceAnswer<uint>;
            if(response != null && response.succeed != null) {
                response.succeed(globalSlotLimitLocal);
            }
        };
    }
}
