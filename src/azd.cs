using System;
using UnityEngine;

/// <summary>
/// A view whose activation, position, index and target changes can be listened to, and the service
/// that takes a command's data.
/// </summary>
internal interface azd
{
    void wap(Action listener);

    void waq(Action listener);

    void war(Action<Vector3> listener);

    void was(Action<Vector3> listener);

    void wat(Action<int> listener);

    void wau(Action<int> listener);

    void wav(Action<Vector3> listener);

    void waw(Action<Vector3> listener);

    void wax(Action listener);

    void way(Action listener);

    void wbd(object data);
}
