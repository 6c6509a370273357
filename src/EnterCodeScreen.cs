/*
 * UI screen for entering a code. Start clears the label, hides the confirm panel, registers itself
 * as the CodeSubmitter's view and then hides itself. Show resets the label and panel. A Purchase
 * button token received through Listen, or a call to OnCodeSubmitted, sends the label text to
 * CodeSubmitter.ConductRedemption, and Confirm reveals the confirm panel.
 */
using Svelto.SignalChain;
using UnityEngine;

public sealed class EnterCodeScreen : MonoBehaviour, IChainListener
{
    #region Internal

    bool isActive;

    [Svelto.IoC.Inject]
    internal CodeSubmitter CodeSubmitter { private get; set; }

    #endregion

    #region Public

    public UILabel codeLabel;
    public UIPanel confirmPanel;

    void Start()
    {
        codeLabel.text = string.Empty;
        confirmPanel.gameObject.SetActive(false);
        CodeSubmitter.View = this;
        Hide();
    }

    public void Show()
    {
        isActive = true;
        gameObject.SetActive(true);
        confirmPanel.gameObject.SetActive(false);
        codeLabel.text = string.Empty;
        AnalyticsTracker.ResetLabel();
    }

    public void Hide()
    {
        isActive = false;
        gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return isActive;
    }

    public void Listen(object token)
    {
        // Tokens of any other type or button value are ignored.
        if (token is ButtonType && ((ButtonType)token) == ButtonType.Purchase)
        {
            CodeSubmitter.ConductRedemption(codeLabel.text);
        }
    }

    public void OnCodeSubmitted()
    {
        CodeSubmitter.ConductRedemption(codeLabel.text);
    }

    #endregion

    #region Confirm Panel

    public void Confirm()
    {
        confirmPanel.gameObject.SetActive(true);
    }

    #endregion

}
