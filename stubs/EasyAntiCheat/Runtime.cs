// Stand-in for the EasyAntiCheat client runtime: it starts, loads and connects at once, and grants nothing the game's own checks deny.
using System;

namespace EasyAntiCheat.Client
{
    public enum LoadResult
    {
        OK,
        DriversNotAvailable,
        FailedInitialConnect,
        FailedOtherReason,
        FailedPolicyRetrieve,
        FailedRuntimeDataCheck,
        FailedRuntimeDataDecrypt,
        FailedSecurityCheck
    }

    public enum StateChangeType
    {
        UInt32Event,
        ConnectionStatusChanged
    }

    public enum ConnectionStatus
    {
        Disconnected,
        Handshake,
        Connecting,
        Connected
    }

    public class LoadCompletedEventArgs : EventArgs
    {
        public LoadResult Status;
        public string Message;
    }

    public class LoadProgressEventArgs : EventArgs
    {
        public float Progress;
    }

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangeType Type;
        public string Message;
    }

    public class RuntimeConnection
    {
        public ConnectionStatus Status { get; internal set; }

        public string StatusMessage { get; internal set; }
    }

    public static class Runtime
    {
        static bool _active;

        public static byte[] UserToken { get; set; }

        public static RuntimeConnection Connection { get; } = new RuntimeConnection();

        public static bool IsActive()
        {
            return _active;
        }

        public static void Initialize(EventHandler<LoadCompletedEventArgs> loadCompleted, EventHandler<LoadProgressEventArgs> loadProgress, EventHandler<StateChangedEventArgs> stateChanged)
        {
            _active = true;
            loadProgress(null, new LoadProgressEventArgs { Progress = 1f });
            loadCompleted(null, new LoadCompletedEventArgs { Status = LoadResult.OK, Message = "ready" });
            Connection.Status = ConnectionStatus.Connected;
            Connection.StatusMessage = "connected";
            stateChanged(null, new StateChangedEventArgs { Type = StateChangeType.ConnectionStatusChanged, Message = "connected" });
        }

        public static void Release()
        {
            _active = false;
            Connection.Status = ConnectionStatus.Disconnected;
        }
    }
}
