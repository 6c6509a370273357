/*
 * Builds listener objects from an interface type. The constructor maps four listener interfaces to
 * concrete classes. Each CreateListener overload looks up the implementation, creates it with
 * Activator, and passes the callback through that interface's own setter. Asking for an interface
 * that was never registered throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

sealed class ListenerFactory : INetworkProfileOperationsCallbacks
{
    /// <summary>
    /// Key is the listener interface; value is its implementation, which SetType guarantees has a
    /// parameterless constructor.
    /// </summary>
    readonly Dictionary<Type, Type> implementors = new Dictionary<Type, Type>();

    public ListenerFactory()
    {
        SetType<IPlatoonOperationInterface, PlatoonOperationListener>();
        SetType<IRequestPlatoonOperation, RequestPlatoonOperationCalback>();
        SetType<IPlatoonDeclareWarGuildOperationCallback, PlatoonDeclareWarGuildOperationFunctor>();
        SetType<IPlatoonEndWarToGuildOperationCallback, PlatoonEndWarToGuildOperationFunctor>();
    }

    public ListenerInterface CreateListener<ListenerInterface, CallBackArg1, CallbackArg2>(Action<CallBackArg1, CallbackArg2> callback) where ListenerInterface : INetworkProfileListenerBase<CallBackArg1, CallbackArg2>
    {
        // The cast holds because SetType only accepts implementations that derive from the
        // interface.
        ListenerInterface listener = (ListenerInterface)System.Activator.CreateInstance(GetImplementorType<ListenerInterface>());
        listener.SetCallBack(callback);
        return listener;
    }

    public ListenerInterface CreateListener<ListenerInterface, CallBackArg>(Action<CallBackArg> callback) where ListenerInterface : IFriendListHandler<CallBackArg>
    {
        ListenerInterface listener = (ListenerInterface)System.Activator.CreateInstance(GetImplementorType<ListenerInterface>());
        listener.SetCallback(callback);
        return listener;
    }

    public ListenerInterface CreateListener<ListenerInterface>(Action callback) where ListenerInterface : IBuffsObserver
    {
        ListenerInterface listener = (ListenerInterface)System.Activator.CreateInstance(GetImplementorType<ListenerInterface>());
        // For this kind of listener, OnBuffsReady is how the callback is handed over.
        listener.OnBuffsReady(callback);
        return listener;
    }

    Type GetImplementorType<ListenerInterface>()
    {
        // Any type not added in the constructor lands in the else branch and throws a plain
        // Exception.
        if (implementors.ContainsKey(typeof(ListenerInterface)))
        {
            return implementors[typeof(ListenerInterface)];
        }
        else
        {
            throw new Exception(StringDecoder.GetString(28887623));
        }
    }

    /// <summary>
    /// The constraints let Activator construct the type and make the later casts valid at
    /// registration time.
    /// </summary>
    void SetType<Interface, Implementation>() where Interface : IBuffsBase where Implementation : Interface, new()
    {
        // Dictionary.Add throws on a duplicate key, so each interface can be registered only once.
        implementors.Add(typeof(Interface), typeof(Implementation));
    }
}
