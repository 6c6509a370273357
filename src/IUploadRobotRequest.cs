using Svelto.ServiceLayer;

/// <summary>
/// Uploads a garage robot to the community shop; answers whether the shop took it.
/// </summary>
internal interface IUploadRobotRequest : IServiceRequest<RobotUploadDependency>, IAnswerOnComplete<bool>
{
}
