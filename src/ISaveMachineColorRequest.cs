using Svelto.ServiceLayer;

/// <summary>
/// Saves a robot's colour map.
/// </summary>
internal interface ISaveMachineColorRequest : IServiceRequest<MachineColorData>, IAnswerOnComplete
{
}
