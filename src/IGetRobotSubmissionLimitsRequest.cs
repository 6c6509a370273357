using Svelto.ServiceLayer;

/// <summary>
/// Loads how many robots the player has in the community shop and how many it may have.
/// </summary>
internal interface IGetRobotSubmissionLimitsRequest : IServiceRequest, IAnswerOnComplete<RobotSubmissionLimits>
{
}
