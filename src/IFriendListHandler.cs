using System;

/// <summary>
/// A social listener that calls back with one value.
/// </summary>
internal interface IFriendListHandler<T> : IBuffsBase
{
    void SetCallback(Action<T> callback);
}
