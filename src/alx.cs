using Svelto.ServiceLayer;

/// <summary>
/// Sets the player's status in their platoon (PlatoonMemberStatusRequest).
/// </summary>
internal interface alx : IServiceRequest<gy>, IAnswerOnComplete<MachineData>
{
}
