/*
 * Sends an ignore request carrying the injected user name under parameter key 8 and turns the
 * reply into a FriendRequestAnswer. The bool under key 17 decides success, and a failure takes its
 * reason from key 2. Inject must run before the request is created, and the answer reaches the
 * caller only through succeed, failures included.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class IgnoreUserRequest : UserRequestBase, IServiceRequest<string>, IAnswerOnComplete<FriendRequestAnswer>, IIgnoreUserRequest, IServiceRequest
{
	public IgnoreUserRequest() : base(SocialOperationCode.IGNORE_USER, 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 11;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest
		{
			OperationCode = this.GetOperationCode(),
			Parameters = new Dictionary<byte, object>
			{
				{
					8,
					this.userName
				}
			}
		};
	}

	protected override void HandleResponse(OperationResponse response)
	{
		FriendRequestAnswer value;
		// On success IgnoreList wraps the shared list, so it also reflects entries added later.
		if ((bool)response.Parameters[17])
		{
			// On success the user is appended to the shared FirstBattleFlag.chatIgnores list without a
			// duplicate check. The answer then exposes that list as read-only.
			FirstBattleFlag.chatIgnores.Add(this.userName);
			value = new FriendRequestAnswer
			{
				Succeeded = true,
				Reason = null,
				IgnoreList = FirstBattleFlag.chatIgnores.AsReadOnly()
			};
		}
		else
		{
			string errorReason = (string)response.Parameters[2];
			value = new FriendRequestAnswer
			{
				Succeeded = false,
				Reason = errorReason,
				IgnoreList = null
			};
		}
		IServiceAnswer<FriendRequestAnswer> serviceAnswer = this.answer as IServiceAnswer<FriendRequestAnswer>;
		if (serviceAnswer != null && serviceAnswer.succeed != null)
		{
			serviceAnswer.succeed(value);
		}
	}

	public void Inject(string value)
	{
		this.userName = value;
	}

	/// <summary>
	/// Returns this so that SetAnswer can be chained with Execute.
	/// </summary>
	public IServiceRequest SetAnswer(IServiceAnswer<FriendRequestAnswer> answer)
	{
		this.answer = answer;
		return this;
	}

	private string userName;
}
