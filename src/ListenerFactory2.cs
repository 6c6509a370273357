/*
 * Maps listener interface types to concrete implementation types, then builds listeners by
 * reflection. The constructor fills a dictionary with every binding, and nothing adds to it later.
 * Each CreateListener overload looks up the implementation for the requested interface and creates
 * it with Activator.CreateInstance. It then hands the caller's delegate to the new object through
 * that interface's callback method. An interface with no binding makes the lookup throw.
 */
using System;
using System.Collections.Generic;
#pragma warning disable 0414
#pragma warning disable 1591
internal sealed class ListenerFactory2 : ContainerBindings
{
    /// <summary>
    /// Interface type to implementation type, filled only by BindImplementationTo; Dictionary.Add
    /// throws ArgumentException if the same interface is bound twice.
    /// </summary>
    private readonly Dictionary<Type, Type> dependencyTypeMapping = new Dictionary<Type, Type>();

    /// <summary>
    /// Every binding is registered here, so the set of creatable listeners is fixed once the
    /// factory is built.
    /// </summary>
    public ListenerFactory2()
    {
        BindImplementationTo<IFriendAddedListener, FriendAddedListener>();
        BindImplementationTo<IFriendInviteReceivedListener, FriendInviteReceivedListener>();
        BindImplementationTo<IFriendInviteCancelledListener, FriendInviteCancelledListener>();
        BindImplementationTo<IFriendStatusChangedListener, FriendStatusChangedListener>();
        BindImplementationTo<IFriendInviteDeclinedListener, FriendInviteDeclinedListener>();
        BindImplementationTo<ISocialHandler, FriendRemovedHandler>();
        BindImplementationTo<IPlatoonInviteReceivedListener, PlatoonInviteReceivedListener>();
        BindImplementationTo<IPlatoonInviteCancelledListener, PlatoonInviteCancelledListener>();
        BindImplementationTo<IPlatoonMemberJoinedListener, PlatoonMemberJoinedListener>();
        BindImplementationTo<IPlatoonMemberLeftListener, PlatoonMemberLeftListener>();
        BindImplementationTo<IPlatoonDisbandedListener, PlatoonDisbandedListener>();
        BindImplementationTo<IPlatoonMemberStatusChangedListener, PlatoonMemberStatusChangedListener>();
        BindImplementationTo<IPlatoonLeaderChangedListener, PlatoonLeaderChangedListener>();
        BindImplementationTo<IPlatoonKickedListener, PlatoonKickedListener>();
        BindImplementationTo<IClanInviteReceivedListener, ClanInviteReceivedListener>();
        BindImplementationTo<IClanMemberJoinedListener, ClanMemberJoinedListener>();
        BindImplementationTo<IClanMemberLeftListener, ClanMemberLeftListener>();
    }

    public ListenerInterface CreateListener<ListenerInterface, CallBackArg1, CallbackArg2>(Action<CallBackArg1, CallbackArg2> functor) where ListenerInterface : IGenericListenerWithExceptionWithResponse<CallBackArg1, CallbackArg2>
    {
        // The new() constraint at binding time guarantees a parameterless constructor, and the
        // cast holds because the bound type is constrained to implement this interface.
        ListenerInterface result = (ListenerInterface) Activator.CreateInstance(GetListenerOrException<ListenerInterface>());
        result.SetCallBack(functor);
        return result;
    }

    public ListenerInterface CreateListener<ListenerInterface, CallBackArg>(Action<CallBackArg> functor) where ListenerInterface : IFriendListHandler<CallBackArg>
    {
        ListenerInterface result = (ListenerInterface) Activator.CreateInstance(GetListenerOrException<ListenerInterface>());
        result.SetCallback(functor);
        return result;
    }

    /// <summary>
    /// Unlike the other overloads, this one passes the callback in through OnBuffsReady rather than
    /// a SetCallBack method.
    /// </summary>
    public ListenerInterface CreateListener<ListenerInterface>(Action functor) where ListenerInterface : IBuffsObserver
    {
        ListenerInterface result = (ListenerInterface) Activator.CreateInstance(GetListenerOrException<ListenerInterface>());
        result.OnBuffsReady(functor);
        return result;
    }

    /// <summary>
    /// Matches on the exact type key, so asking for a base or derived interface of a bound one is
    /// not found and throws.
    /// </summary>
    private Type GetListenerOrException<ListenerInterface>()
    {
        if (dependencyTypeMapping.ContainsKey(typeof(ListenerInterface)))
        {
            return dependencyTypeMapping[typeof(ListenerInterface)];
        }
        throw new Exception("Could not find Listener implementation");
    }

    /// <summary>
    /// The constraints ensure every bound type can be built without arguments and cast back to its
    /// interface.
    /// </summary>
    private void BindImplementationTo<Interface, Implementation>() where Interface : IBuffsBase where Implementation : Interface, new()
    {
        dependencyTypeMapping.Add(typeof(Interface), typeof(Implementation));
    }
}
