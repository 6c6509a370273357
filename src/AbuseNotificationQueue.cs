/*
 * Fetches the player's abuse notifications once dependencies are injected, then shows them one at
 * a time in an error dialog. onGotAbuseInfo stores the reply in reverse order, so ShowAbusePrompt
 * can take items from the end of the list and still show them in reply order. The loading and
 * showing flags gate TryShowNext. A failed fetch leaves pending null, so nothing is ever shown.
 */
using System.Collections.Generic;
using System.Text;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

sealed class AbuseNotificationQueue : IInjectionAware
{
    bool loading = false;
    bool showing = false;
    List<TimedMessage> pending = null;
    IServiceRequestFactory requestFactory;
    InfoDialogueScreen dialogService;

    void IInjectionAware.OnDependenciesInjected()
    {
        pending = null;
        loading = true;

        // Uses the injected RequestFactory, so property injection must be complete before this
        // callback runs.
        NewRobotShopAccessAgeGroupServiceRequest request = RequestFactory.Create<NewRobotShopAccessAgeGroupServiceRequest>();
        request.SetAnswer(new ServiceAnswer<OnlyCompletedRobotShopOperationData>(onGotAbuseInfo, onError));
        request.Execute();
    }

    [Inject]
    public IServiceRequestFactory RequestFactory
    {
        private get { return requestFactory; }
        set { requestFactory = value; }
    }

    [Inject]
    public InfoDialogueScreen DialogService
    {
        private get { return dialogService; }
        set { dialogService = value; }
    }

    public bool TryShowNext()
    {
        // True means "busy, ask again later": the fetch is still running or a dialog is still
        // open.
        if (showing || loading)
        {
            return true;
        }
        else if (pending == null || pending.Count == 0)
        {
            // Also reached after onError, which leaves pending null.
            return false;
        }

        ShowAbusePrompt();
        return true;
    }

    void onGotAbuseInfo(OnlyCompletedRobotShopOperationData response)
    {
        loading = false;
        pending = new List<TimedMessage>();
        // Reversal example: reply [A, B, C] becomes pending [C, B, A], so the first prompt shows
        // A.
        for (int i = response.abuseData.Count - 1; i >= 0; i--)
        {
            pending.Add(response.abuseData[i]);
        }
    }

    void onError(ServiceBehaviour behaviour)
    {
        loading = false;
    }

    void ShowAbusePrompt()
    {
        showing = true;

        // Taking from the end pairs with the reversed fill, and the caller's Count check
        // guarantees the list is non-empty here.
        int i = pending.Count - 1;
        TimedMessage notification = pending[i];
        pending.RemoveAt(i);

        // Only the dialog's close callback clears showing, and that is what lets TryShowNext move
        // on to the next notification.
        GenericErrorData error = new GenericErrorData(Localizer<LocalizedKey>.GetInstance().GetTitle(ErrorCode2.NEWROBOTSHOP_ABUSENOTIFICATION), notification.Text, StringDecoder.GetString(28837885), () => { showing = false; });
        DialogService.ShowError(error);
    }
}
