using System;
using System.Collections.Generic;
using Svelto.ServiceLayer;

/// <summary>
/// The chat's data.
/// </summary>
internal abstract class ChatDataSource
{
    public abstract bool IsReady();

    public abstract void RequestData(IServiceRequestFactory requestFactory);

    public abstract void AddDataListener(Action<Dictionary<string, string>, string> listener);

    public abstract void RemoveDataListener(Action<Dictionary<string, string>, string> listener);

    public abstract void AddErrorListener(Action<string> listener);

    public abstract void RemoveErrorListener(Action<string> listener);
}
