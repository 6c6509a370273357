using System;

/// <summary>
/// The garage view's state: view updates run through it, and it tells whether banners may show
/// over the view.
/// </summary>
internal sealed class ViewStateService
{
    private bool _bannersAllowed = true;

    public void qnn(Action update)
    {
        update();
    }

    public bool qmn()
    {
        return _bannersAllowed;
    }
}
