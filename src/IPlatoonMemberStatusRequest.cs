using Svelto.ServiceLayer;

/// <summary>
/// Sets the player's status in their platoon (PlatoonMemberStatusRequest).
/// </summary>
internal interface IPlatoonMemberStatusRequest : IServiceRequest<PlatoonMemberStatus>, IAnswerOnComplete<MachineData>
{
}
