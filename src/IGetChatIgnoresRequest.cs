using System.Collections.Generic;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the player's chat ignore list (GetChatIgnoresRequest).
/// </summary>
internal interface IGetChatIgnoresRequest : IServiceRequest, IAnswerOnComplete<IList<string>>
{
}
