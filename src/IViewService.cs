using System;
using UnityEngine;

/// <summary>
/// A view whose activation, position, index and target changes can be listened to, and the service
/// that takes a command's data.
/// </summary>
internal interface IViewService
{
    void AddActivatedListener(Action listener);

    void RemoveActivatedListener(Action listener);

    void AddPositionChangedListener(Action<Vector3> listener);

    void RemovePositionChangedListener(Action<Vector3> listener);

    void AddIndexChangedListener(Action<int> listener);

    void RemoveIndexChangedListener(Action<int> listener);

    void AddTargetChangedListener(Action<Vector3> listener);

    void RemoveTargetChangedListener(Action<Vector3> listener);

    void AddDeactivatedListener(Action listener);

    void RemoveDeactivatedListener(Action listener);

    void HandleData(object data);
}
