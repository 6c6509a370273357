using System.Collections.Generic;
using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the player's chat settings (pairs of name and value). It answers either with all of them
/// or, as the chat's DataFetchRequest, with the player's premium, developer and moderator marks.
/// </summary>
internal sealed class LoadChatSettingsRequest : ServiceRequestBase, DataFetchRequest, IAnswerOnComplete<Dictionary<string, string>>
{
    public LoadChatSettingsRequest() : base(ErrorCode2.LOAD_CHAT_SETTINGS)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<ServiceResponse> answer)
    {
        this.answer = answer;
        return this;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<Dictionary<string, string>> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadChatSettings");
    }

    protected override void HandleResponse(Message response)
    {
        var settings = new Dictionary<string, string>();
        for (uint i = 0; i + 1 < response.Count; i += 2)
        {
            settings[response.GetString(i)] = response.GetString(i + 1);
        }
        onSuccess = () =>
        {
            var marks = answer as IServiceAnswer<ServiceResponse>;
            if (marks != null)
            {
                marks.succeed(new ServiceResponse(settings["premium"] == "true", settings["developer"] == "true", settings["moderator"] == "true"));
            }
            else
            {
                ((IServiceAnswer<Dictionary<string, string>>)answer).succeed(settings);
            }
        };
    }
}
