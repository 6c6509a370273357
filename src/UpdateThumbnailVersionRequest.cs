/*
 * Sends a thumbnail version update for a slot to the server and reports the outcome through the
 * answer given to SetAnswer. Inject must supply the data before BuildRequestMessage runs, because
 * that method reads _data's slot and version. HandleResponse does not act on the reply at once; it
 * wraps the reply in a handler and stores ApplyResult as onSuccess for the base class to run.
 */
using PlayerIOClient;
using Svelto.ServiceLayer;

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

	protected override void HandleResponse(Message reply)
	{
		UpdateThumbnailVersionReplyHandler handler = new UpdateThumbnailVersionReplyHandler();
		handler.message = reply;
		handler.owner = this;
		// The reply stays in the handler until the base class invokes onSuccess, so the answer is
		// only touched at that point.
		onSuccess = handler.ApplyResult;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<ThumbnailVersionResult> answer)
	{
		this.answer = answer;
		return this;
	}

	protected override Message BuildRequestMessage()
	{
		Message message = Message.Create(StringDecoder.GetString(28931746));
		PlayerIOMessageStream stream = new PlayerIOMessageStream(message, 0u);
		// slot is serialised into the message before version is appended, so the server reads them in
		// that order.
		_data.slot.Serialise(stream);
		message.Add(_data.version);
		return message;
	}

	private sealed class UpdateThumbnailVersionReplyHandler
	{
		internal Message message;
		internal UpdateThumbnailVersionRequest owner;

		internal void ApplyResult()
		{
			IServiceAnswer<ThumbnailVersionResult> answer = owner.answer as IServiceAnswer<ThumbnailVersionResult>;
			int result = message.GetInt(0);
			// -1 reports success and 0 reports failure with the request's error texts; any other
			// value calls neither.
			if (result == -1 && answer != null && answer.succeed != null)
			{
				answer.succeed(new ThumbnailVersionResult());
			}
			if (result == 0 && answer != null && answer.failed != null)
			{
				// The answer's failed callback is only checked for presence here. Fail receives
				// the localized body text for UPDATE_THUMBNAILVERSION.
				owner.Fail(Localizer<LocalizedKey>.GetInstance().GetBody(ErrorCode2.UPDATE_THUMBNAILVERSION));
			}
		}
	}
}
