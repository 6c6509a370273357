using System;
using System.Runtime.CompilerServices;
using Svelto.Ticker;
using Svelto.Context;

/// <summary>
/// Moves a factor toward zero each tick outside mothership mode (rate -1) and away from it inside
/// (rate +1). It clamps at 0 and stops there.
/// </summary>
sealed class CountdownTicker : IWaitForFrameworkInitialization, ITickable
{
    Action<float> onSlowmoUpdated = delegate { };

    float _slowmoFactor;
    DateTime _startTime;
    int _slowmoRate;
    bool _isActive;

    public CountdownTicker()
    {
        _startTime = DateTime.Now;
    }

    [MethodImpl( MethodImplOptions.Synchronized )]
    public void AddTickListener( Action<float> listener )
    {
        onSlowmoUpdated += listener;
    }

    [MethodImpl( MethodImplOptions.Synchronized )]
    public void RemoveTickListener( Action<float> listener )
    {
        onSlowmoUpdated -= listener;
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        _startTime = DateTime.Now;
    }

    public void Start()
    {
        _slowmoRate = PlatformChecks.IsMothershipMode( GameModeProvider.GetGameModeType() ) ? 1 : -1;
        _isActive = true;
    }

    public void Stop()
    {
        _isActive = false;
    }

    public void SetTime( float slowmoFactor )
    {
        _slowmoFactor = slowmoFactor;
    }

    public float GetTime()
    {
        return _slowmoFactor;
    }

    public DateTime GetStartTime()
    {
        return _startTime;
    }

    public void Tick( float deltaSec )
    {
        // It moves only while active and above 0, e.g. 3.0 with delta 0.5 and rate -1 gives 2.5.
        // With rate +1 it never reaches 0, so it keeps running until Stop.
        if ( _isActive && _slowmoFactor > 0 )
        {
            _slowmoFactor += deltaSec*_slowmoRate;

            if ( _slowmoFactor <= 0 )
            {
                _slowmoFactor = 0;
                Stop();
            }
        }

        // Listeners are notified on every tick, even while the ticker is inactive.
        onSlowmoUpdated( _slowmoFactor );
    }
}
