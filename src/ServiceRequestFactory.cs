using System;
using System.Collections.Generic;
using Svelto.ServiceLayer;

/// <summary>
/// Creates the request class that serves each request interface; a request class asked for by
/// itself is created as it is.
/// </summary>
internal class ServiceRequestFactory : IServiceRequestFactory
{
    private readonly Dictionary<Type, Type> _implementations = new Dictionary<Type, Type>
    {
        { typeof(GarageValidationRequest), typeof(ValidateRobotRequest) },
        { typeof(IApplySerialKeyRequest), typeof(ApplySerialKeyRequest) },
        { typeof(StatsRequest), typeof(PlayerStatsRequest) },
        { typeof(DataFetchRequest), typeof(LoadChatSettingsRequest) },
        { typeof(IGetChatIgnoresRequest), typeof(GetChatIgnoresRequest) },
        { typeof(IIgnoreUserRequest), typeof(IgnoreUserRequest) },
        { typeof(IRequestMarker), typeof(UnignoreUserRequest) },
        { typeof(IFriendChatFailedRequest), typeof(FriendChatFailedRequest) },
        { typeof(IPlatoonMemberStatusRequest), typeof(PlatoonMemberStatusRequest) },
        { typeof(ISaveMachineColorRequest), typeof(SaveMachineColorRequest) },
        { typeof(IPayloadRequest), typeof(WritePayloadRequest) },
        { typeof(IAutoRegenRequestMarker), typeof(AutoRegenHealthSettingsRequest) },
        { typeof(IServiceResponder), typeof(UnlockItemRequest) },
        { typeof(IGetRobotSubmissionListRequest), typeof(GetRobotSubmissionListRequest) },
        { typeof(IGetRobotSubmissionLimitsRequest), typeof(GetRobotSubmissionLimitsRequest) },
        { typeof(IRetrieveRobotPermissionsRequest), typeof(RetrieveRobotPermissionsRequest) },
        { typeof(IRetrieveColorPaletteRequest), typeof(LoadColorPaletteRequest) },
        { typeof(IUploadRobotRequest), typeof(UploadRobotRequest) },
    };

    public TRequest Create<TRequest>() where TRequest : class, IServiceRequest
    {
        Type implementation;
        if (!_implementations.TryGetValue(typeof(TRequest), out implementation))
        {
            implementation = typeof(TRequest);
        }
        return (TRequest)Activator.CreateInstance(implementation);
    }

    public TRequest Create<TRequest, TParameter>(TParameter parameter) where TRequest : class, IServiceRequest<TParameter>
    {
        TRequest request = Create<TRequest>();
        request.Inject(parameter);
        return request;
    }
}
