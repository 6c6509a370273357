/// <summary>
/// The request for the automatic health regeneration's settings.
/// </summary>
internal interface IAutoRegenRequestMarker : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<AutoRegenHealthSettingsData>
{
}
