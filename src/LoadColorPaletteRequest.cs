using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the colour palette robots are painted from; the server is asked once, later requests
/// answer from the kept palette.
/// </summary>
internal sealed class LoadColorPaletteRequest : ServiceRequestBase, IRetrieveColorPaletteRequest, IAnswerOnComplete<ColorPaletteData>, IServiceRequest
{
    private static ColorPaletteData _palette;

    public LoadColorPaletteRequest() : base(ErrorCode2.LOAD_DEFAULT_COLOR_PALETTE)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<ColorPaletteData> answer)
    {
        this.answer = answer;
        return this;
    }

    public override void Execute()
    {
        if (_palette == null)
        {
            base.Execute();
            return;
        }
        ((IServiceAnswer<ColorPaletteData>)answer).succeed(_palette);
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadColorPalette");
    }

    protected override void HandleResponse(Message response)
    {
        _palette = new ColorPaletteData(response.GetByteArray(0));
        onSuccess = () => ((IServiceAnswer<ColorPaletteData>)answer).succeed(_palette);
    }
}
