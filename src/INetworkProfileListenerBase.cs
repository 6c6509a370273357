using System;

/// <summary>
/// A platoon operation listener that calls back with two values.
/// </summary>
internal interface INetworkProfileListenerBase<T1, T2> : IBuffsBase
{
    void SetCallBack(Action<T1, T2> callback);
}
