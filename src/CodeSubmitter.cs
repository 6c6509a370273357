using Svelto.IoC;
using Svelto.ServiceLayer;

/// <summary>
/// Redeems the code typed in the code screen. A refusal shows in the error window; a redeemed
/// code opens the screen's confirm panel.
/// </summary>
internal sealed class CodeSubmitter
{
    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    public EnterCodeScreen View { private get; set; }

    public void ConductRedemption(string code)
    {
        IApplySerialKeyRequest request = RequestFactory.Create<IApplySerialKeyRequest, string>(code);
        request.SetAnswer(new ServiceAnswer<SerialKeyResult>(OnRedeemed, ErrorWindow.ShowStandardErrorWindow));
        request.Execute();
    }

    private void OnRedeemed(SerialKeyResult result)
    {
        View.Confirm();
    }
}
