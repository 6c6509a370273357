/*
 * Runs a validation handshake with the server. StartClient asks ConnectionManager for a message
 * router. OnRouterReady then registers a reply handler for one message type and sends a message of
 * that same type. Replies go to HandleMessage. A reply of the sent type calls onValidated, and the
 * known error types are logged as exceptions. Router, send and registration failures are logged
 * rather than thrown, and onValidated is not called on those paths.
 */
using System;
using System.Text;
using PlayerIOClient;
using UnityEngine;

sealed class ClientSession
{
    public static void StartClient(Client client, Action onValidated)
    {
        Utility.Console.Log(StringDecoder.GetString(28936104));
        // The second callback argument is ignored; every router error is routed to the same
        // logging path.
        ConnectionManager.GetInstance().RequestRouter(delegate (ServerMessageRouter router) { OnRouterReady(router, onValidated); }, delegate (Exception exception, bool unused) { OnRouterError(exception); });
    }

    static void OnRouterReady(ServerMessageRouter router, Action onValidated)
    {
        // Router handlers take only (sender, message), so this object carries onValidated through
        // to HandleMessage.
        ReplyHandler handler = new ReplyHandler();
        handler.onComplete = onValidated;
        try
        {
            Utility.Console.Log(StringDecoder.GetString(28936149));
            Message message = Message.Create(StringDecoder.GetString(28936179));
            // The handler is registered before the send, so a reply cannot arrive while no handler
            // is listening.
            router.RegisterHandlers(new string[] { message.Type }, handler.HandleReply);
            router.SendMessage(message, (Exception exception) => { OnSendFailed(exception); });
        }
        catch (Exception ex)
        {
            // Catches failures from message creation, registration or sending, and logs them
            // instead of letting them escape the router callback.
            Utility.Console.LogException(new ValidateEACException(StringDecoder.GetString(28886920), ex));
        }
    }

    static void OnRouterError(Exception exception)
    {
        Utility.Console.LogException(new ValidateEACException(StringDecoder.GetString(28886945), exception));
    }

    static void HandleMessage(object sender, Message message, Action onValidated)
    {
        Utility.Console.Log(StringDecoder.GetString(28935181));
        string type = message.Type;
        if (type == null)
        {
            return;
        }

        // A reply with the same type as the request counts as success.
        if (type == StringDecoder.GetString(28936179))
        {
            onValidated();
        }
        else if (type == StringDecoder.GetString(28887009) || type == StringDecoder.GetString(28887026))
        {
            // Both error types keep their text at index 0 and are logged as the same exception
            // type.
            string error = message.GetString(0U);
            Utility.Console.LogException(new ValidateEACException(error));
        }
        else if (type == StringDecoder.GetString(28935214))
        {
            string error = message.GetString(0U);
            // This type is logged as a distinct startup-check exception.
            Utility.Console.LogException(new ValidateEACStartupCheckException(error));
        }
    }

    static void OnSendFailed(Exception exception)
    {
        Utility.Console.LogError(StringDecoder.GetString(28935256));
        // Logs the error twice: once as a line of text and once as an exception. The exception
        // object passed in is not used.
        Utility.Console.LogException(new ValidateEACException(StringDecoder.GetString(28886637)));
    }

    sealed class ReplyHandler
    {
        internal Action onComplete;

        internal void HandleReply(object sender, Message message)
        {
            HandleMessage(sender, message, onComplete);
        }
    }
}
