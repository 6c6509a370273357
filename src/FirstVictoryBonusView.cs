using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The first-victory bonus banner, normal or mega. It hands itself to the presenter once injected.
/// </summary>
internal sealed class FirstVictoryBonusView : MonoBehaviour, IInjectionAware
{
    public bool isMega;

    [Inject]
    internal FirstVictoryBonusPresenter Presenter { private get; set; }

    void IInjectionAware.OnDependenciesInjected()
    {
        Presenter.RegisterBonusView(this);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
