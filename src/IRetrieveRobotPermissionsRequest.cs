using Svelto.ServiceLayer;

/// <summary>
/// Loads the size prices of a robot submission.
/// </summary>
internal interface IRetrieveRobotPermissionsRequest : IServiceRequest, IAnswerOnComplete<CubePermissionList>
{
}
