using System;

/// <summary>
/// A chat channel that joins a named remote room through the given connection when it is created.
/// </summary>
internal sealed class RemoteLoadOperation : ChatChannel2
{
    public RemoteLoadOperation(IRemoteConnection connection, ChatControllerBase controller, string roomName) : base(controller)
    {
        _roomName = roomName;
        hhy = StringDecoder.GetString(28897950);
        hhz = connection;
        hia = hik();
        // Joining happens in the constructor, so the connection and channel state must be assigned
        // before it runs.
        __n01fc85e2d021f45a0e952ba2();
        __nb7ec56bdd632dbf2cdffefab();
    }

    protected override void __nb7ec56bdd632dbf2cdffefab()
    {
        Utility.Console.Log(new string[] { StringDecoder.GetString(28959094) });
        hhz.JoinLobby(_roomName, new Action<Exception>(hil));
    }

    public override void Release()
    {
        // Leaving is requested only when a connection exists. The channel is deregistered in both
        // cases.
        if (hhz != null) {
            hhz.LeaveLobby(new Action<Exception>(him));
        }
        ca.dlu(hhy);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ChatChannel2.ChannelKind GetKind()
    {
        return ChatChannel2.ChannelKind.Mothership;
    }

    private string _roomName;
}
