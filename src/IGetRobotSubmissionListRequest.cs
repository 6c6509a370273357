using Svelto.ServiceLayer;

/// <summary>
/// Loads the submission tiers of the community shop.
/// </summary>
internal interface IGetRobotSubmissionListRequest : IServiceRequest, IAnswerOnComplete<RobotSubmissionList>
{
}
