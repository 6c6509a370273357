using System;
using PlayerIOClient;
using Svelto.Context;
using Svelto.IoC;

namespace Mothership
{
    /// <summary>
    /// Whether a battle mode can be chosen with the current robot, or why it is locked. The mode's
    /// limits come from the server once the context is up, the robot from the garage whenever the
    /// current one changes; each new answer is told to the listeners. A robot whose ranking is
    /// below the mode's minimum is locked out.
    /// </summary>
    internal abstract class GameModeAvailability : ServiceRequestBase, IInjectionAware, IWaitForFrameworkInitialization
    {
        private readonly GameModeType _mode;
        private GameModeAvailabilityState _state = GameModeAvailabilityState.Enabled;
        private GarageSlotDependency _robot;
        private Action<GameModeAvailabilityState> _onStateChanged = delegate { };
        private float _minRanking;

        protected uint megabotMinCpu;

        protected GameModeAvailability(GameModeType mode) : base(ErrorCode2.GENERIC_FAIL)
        {
            _mode = mode;
        }

        [Inject]
        internal ViewStateService GarageEvents { private get; set; }

        public GameModeAvailabilityState GetCurrentGameMode()
        {
            return _state;
        }

        public void AddStateChangedListener(Action<GameModeAvailabilityState> listener)
        {
            _onStateChanged += listener;
        }

        void IInjectionAware.OnDependenciesInjected()
        {
            GarageEvents.AddGarageSlotChangedListener(robot =>
            {
                _robot = robot;
                Refresh();
            });
        }

        void IWaitForFrameworkInitialization.OnFrameworkInitialized()
        {
            Execute();
        }

        protected override Message BuildRequestMessage()
        {
            return Message.Create("LoadGameModeLimits", _mode.ToString());
        }

        protected override void HandleResponse(Message response)
        {
            _minRanking = response.GetFloat(0);
            megabotMinCpu = response.GetUInt(1);
            Refresh();
        }

        protected virtual GameModeAvailabilityState Evaluate(GarageSlotDependency robot)
        {
            return robot.robotRanking < _minRanking ? GameModeAvailabilityState.RankingTooLowLocked : GameModeAvailabilityState.Enabled;
        }

        private void Refresh()
        {
            if (_robot == null)
            {
                return;
            }
            _state = Evaluate(_robot);
            _onStateChanged(_state);
        }
    }
}
