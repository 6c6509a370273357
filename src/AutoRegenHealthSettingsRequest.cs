/// <summary>
/// Fetches the auto health-regen settings with no request parameters.
/// </summary>
internal sealed class AutoRegenHealthSettingsRequest : AutoRegenRequestBase, Svelto.ServiceLayer.IAnswerOnComplete<AutoRegenHealthSettingsData>, IAutoRegenRequestMarker, Svelto.ServiceLayer.IServiceRequest {
	public AutoRegenHealthSettingsRequest() : base(ErrorCode2.GET_AUTO_HEALTH_REGEN_SETTINGS, 0) {
	}
	void Svelto.ServiceLayer.IServiceRequest.Execute() {
		base.Execute();
	}
	Svelto.ServiceLayer.IServiceRequest Svelto.ServiceLayer.IAnswerOnComplete<AutoRegenHealthSettingsData>.SetAnswer(Svelto.ServiceLayer.IServiceAnswer<AutoRegenHealthSettingsData> answer) {
		this.answer = answer;
		return this;
	}
	protected override byte GetOperationCode() {
		return 35;
	}
	protected override ExitGames.Client.Photon.OperationRequest CreateOperationRequest() {
		return new ExitGames.Client.Photon.OperationRequest
		{
			Parameters = new System.Collections.Generic.Dictionary<byte, object>(),
			OperationCode = this.GetOperationCode()
		};
	}
	protected override void HandleResponse(ExitGames.Client.Photon.OperationResponse response) {
		// The payload is read from parameter key 37 as raw bytes. A missing key throws here,
		// before any answer is set.
		AutoRegenHealthSettingsData autoRegenHealthSettingsData = new AutoRegenHealthSettingsData((byte[])response.Parameters[37]);
		Svelto.ServiceLayer.IServiceAnswer<AutoRegenHealthSettingsData> answer = this.answer as Svelto.ServiceLayer.IServiceAnswer<AutoRegenHealthSettingsData>;
		// Delivery is deferred into a stored callback instead of being invoked now.
		this.onAnswered = delegate
		{
			if (answer != null && answer.succeed != null) {
				answer.succeed(autoRegenHealthSettingsData);
			}
		};
	}
}
