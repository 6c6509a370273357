using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Sends new thumbnail version data to the server and reports success or failure to the answer set
/// by SetAnswer.
/// </summary>
internal sealed class UpdateThumbnailVersionRequest : ServiceRequestBase, IAnswerOnComplete<ThumbnailVersionResult>, IServiceRequest<ThumbnailVersionData>, IMessageRequest
{
	private ThumbnailVersionData _data;

	public UpdateThumbnailVersionRequest()
		: base(ErrorCode2.UPDATE_THUMBNAILVERSION)
	{
	}

	public void Inject(ThumbnailVersionData data)
	{
		_data = data;
	}

	protected override void HandleReply(Message reply)
	{
		UpdateThumbnailVersionReplyHandler handler = new UpdateThumbnailVersionReplyHandler();
		handler.message = reply;
		handler.owner = this;
		qql = handler.ApplyResult;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<ThumbnailVersionResult> answer)
	{
		qqj = answer;
		return this;
	}

	protected override Message BuildRequestMessage()
	{
		// Inject must be called first; otherwise _data is null here.
		Message message = Message.Create(StringDecoder.GetString(28931746));
		PlayerIOMessageStream stream = new PlayerIOMessageStream(message, 0u);
		// xyt is serialised into the message before xyu is appended, so the server reads them in
		// that order.
		_data.xyt.Serialise(stream);
		message.Add(_data.xyu);
		return message;
	}

	private sealed class UpdateThumbnailVersionReplyHandler
	{
		internal Message message;
		internal UpdateThumbnailVersionRequest owner;

		internal void ApplyResult()
		{
			// The answer is read as IServiceAnswer<uint>, so a ThumbnailVersionResult answer fails
			// this cast and neither callback fires.
			IServiceAnswer<uint> answer = owner.qqj as IServiceAnswer<uint>;
			int result = message.GetInt(0);
			// -1 reports success with 0 and 0 reports failure with qqk; any other value calls
			// neither.
			if (result == -1 && answer != null && answer.succeed != null)
			{
				answer.succeed(0u);
			}
			if (result == 0 && answer != null && answer.failed != null)
			{
				answer.failed(owner.qqk);
			}
		}
	}
}
