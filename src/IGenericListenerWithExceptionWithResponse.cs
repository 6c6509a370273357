using System;

/// <summary>
/// A social listener that calls back with two values.
/// </summary>
internal interface IGenericListenerWithExceptionWithResponse<T1, T2> : IBuffsBase
{
    void SetCallBack(Action<T1, T2> callback);
}
