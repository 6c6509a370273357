using Svelto.ServiceLayer;

/// <summary>
/// Loads the colour palette robots are painted from.
/// </summary>
internal interface IRetrieveColorPaletteRequest : IServiceRequest, IAnswerOnComplete<ColorPaletteData>
{
}
