using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.IoC;

/// <summary>
/// Opens and closes registered screens. Opening a screen other than chat closes the others. The
/// restorable screen is the last shortcut screen opened, and it is shown again after a close.
/// </summary>
sealed class GuiScreenManager
{
    bool _editTransition;
    readonly GuiScreens[] _shortcutScreens;
    Dictionary< GuiScreens, DialogueScreenBase > _screenCache;
    ShortCutMode _allowedShortcuts;
    bool _inputLocked;
    GuiScreens _lastScreenInCache;
    GuiScreens _lastActiveScreen;
    GuiScreens _lastRestorableScreen;

    Action ScreenWillShowEvent = delegate { };

    Action<GuiScreens> ScreenWillNotShowEvent = delegate { };

    [Inject] public BlurEffectToggle    Hud         { private get; set; }
    [Inject] public TopBarScreen        TopBar      { private get; set; }
    [Inject] public ICursorMode         CursorMode  { private get; set; }
    [Inject] public EditingToolSwitcher EditingTool { private get; set; }

    public GuiScreenManager()
    {
        // These three screens form the shortcut set tested by IsKeyboardShortcutScreen.
        _shortcutScreens = new GuiScreens[]{ GuiScreens.None, GuiScreens.BuildMode, GuiScreens.Garage };
        _screenCache = new Dictionary< GuiScreens, DialogueScreenBase >();
        _lastRestorableScreen = GuiScreens.Garage;

        // The initial restorable screen follows the startup layout.
        if ( GameModeProvider.GetScreenLayout() == ScreenLayout.BuildMode )
        {
            _lastRestorableScreen = GuiScreens.BuildMode;
            _lastScreenInCache = _lastRestorableScreen;
        }
        else
        {
            _lastRestorableScreen = GuiScreens.Garage;
            _lastScreenInCache = _lastRestorableScreen;
        }

        _lastActiveScreen = _lastScreenInCache;
    }

    [MethodImpl( MethodImplOptions.Synchronized )]
    public void AddChangeListener( Action eventHandler )
    {
        ScreenWillShowEvent += eventHandler;
    }

    [MethodImpl( MethodImplOptions.Synchronized )]
    public void RemoveChangeListener( Action eventHandler )
    {
        ScreenWillShowEvent -= eventHandler;
    }

    [MethodImpl( MethodImplOptions.Synchronized )]
    public void AddOpenFailedListener( Action<GuiScreens> eventHandler )
    {
        ScreenWillNotShowEvent += eventHandler;
    }

    [MethodImpl( MethodImplOptions.Synchronized )]
    public void RemoveOpenFailedListener( Action<GuiScreens> eventHandler )
    {
        ScreenWillNotShowEvent -= eventHandler;
    }

    public void ShowDefaultScreen()
    {
        if ( GetCurrentScreen() == GuiScreens.None )
        {
            ApplyInput( _lastRestorableScreen, GuiInputType.Show );
        }
    }

    public void RegisterScreens( DialogueScreenBase[] screensData )
    {
        // Dictionary.Add throws if two screens report the same GuiScreens value.
        foreach ( var screenData in screensData )
            _screenCache.Add( screenData.GetGuiScreen(), screenData );
    }

    public void SetShortCutMode( ShortCutMode value )
    {
        _allowedShortcuts = value;
    }

    public ShortCutMode GetShortCutMode()
    {
        return _allowedShortcuts;
    }

    public bool IsCursorFree()
    {
        if ( CursorMode.currentMode == Mode.Free )
            return true;

        if ( GetCurrentScreen() == GuiScreens.TopBar )
            return true;

        return false;
    }

    public void ApplyInput( GuiScreens screenType, GuiInputType inputType )
    {
        // BuildMode requests are ignored while the feature is off, and every request is ignored
        // while input is locked.
        if ( screenType == GuiScreens.BuildMode && !TopBar.BuildModeFeature.BuildModeEnabled() )
            return;

        if ( _inputLocked )
            return;

        bool needsToShowBackupScreen = false;

        switch ( inputType )
        {
            case GuiInputType.Show:
                needsToShowBackupScreen = ShowScreen( screenType );
                break;

            case GuiInputType.Hide:
                // Hiding the screen that is showing is treated as closing to None.
                if ( GetCurrentScreen() == screenType )
                    screenType = GuiScreens.None;

                needsToShowBackupScreen = CloseScreen( screenType );
                break;

            case GuiInputType.Toggle:
                // The indexer throws for a screen that is not registered.
                if( screenType == GuiScreens.None || _screenCache[ screenType ].IsScreenActive() )
                    needsToShowBackupScreen = CloseScreen( GuiScreens.None );
                else
                    needsToShowBackupScreen = ShowScreen( screenType );
                break;
        }

        // Fires after a screen opened, or after a close that did not reopen anything.
        if( needsToShowBackupScreen )
            ScreenWillShowEvent.Invoke();
    }

    public void HandleShortCut( GuiScreens screenType )
    {
        if ( screenType == GuiScreens.BuildMode && !TopBar.BuildModeFeature.BuildModeEnabled() )
            return;

        // With no target while the Paint tool is active, the colour selector is opened instead.
        if ( screenType == GuiScreens.None && EditingTool.GetCurrentTool() == EditingToolSwitcher.EditingTool.Paint )
            screenType = GuiScreens.PaintColorSelector;

        if ( IsKeyboardShortcutScreen( screenType ) && _allowedShortcuts != ShortCutMode.OnlyEsc )
        {
            if ( screenType == GuiScreens.None )
                ApplyInput( GuiScreens.None, GuiInputType.Hide );
            else if( GetCurrentScreen() != screenType )
                ApplyInput ( screenType, GuiInputType.Show );
            else
                ToggleCurrent();
            
            return;
        }
        
        // toggle the shortcut screens based on the allowed shortcut mode
        var guiInputtype = GuiInputType.Toggle;
        if ( _allowedShortcuts == ShortCutMode.AllShortCuts )
            ApplyInput( screenType, guiInputtype );
        else if( _allowedShortcuts == ShortCutMode.OnlyGUINoSwitching )
        {
            if( screenType != GuiScreens.BattleCountdown )
                ApplyInput( screenType, guiInputtype );
        }
        else if( _allowedShortcuts == ShortCutMode.OnlyEsc )
        { 
            if( screenType == GuiScreens.PauseMenu || GetCurrentScreen() == GuiScreens.PauseMenu )
                ApplyInput( screenType, guiInputtype );
        }
        else if ( _allowedShortcuts == ShortCutMode.AnyKeyClear )
            ApplyInput( GuiScreens.None, GuiInputType.Hide );
    }

    public void ToggleCurrent()
    {
        if( IsKeyboardShortcutScreen( GetCurrentScreen() ) )
            ShowPauseOrDefault();
        else
            ApplyInput( GuiScreens.None, GuiInputType.Hide );
    }

    public void ShowPauseOrDefault()
    {
        if ( IsKeyboardShortcutScreen( GetPersistentScreen() ) == false )
            ApplyInput( _lastRestorableScreen, GuiInputType.Show );
        else
            ApplyInput( GuiScreens.PauseMenu, GuiInputType.Show );
    }

    public GuiScreens GetCurrentScreen()
    {
        // Returns the first active screen in dictionary order; None when no screen is active.
        foreach ( KeyValuePair< GuiScreens, DialogueScreenBase > screenData in _screenCache )
        {
            if ( screenData.Value.IsScreenActive() )
                return screenData.Key;
        }

        return GuiScreens.None;
    }

    public GuiScreens GetPersistentScreen()
    {
        return _lastScreenInCache;
    }

    public string GetLastScreenName()
    {
        return _lastActiveScreen.ToString();
    }

    public bool IsBuildModeActive()
    {
        return _lastRestorableScreen == GuiScreens.BuildMode;
    }

    public ScreenLayout GetLayoutStyle()
    {
        switch( _lastRestorableScreen )
        {
        case GuiScreens.Garage:
            return ScreenLayout.Garage;
        }

        return ScreenLayout.BuildMode;
    }

    void ModeChangesCallback( Mode mode )
    {
        // if we're already in the specified mode, bail
        if ( mode == CursorMode.currentMode )
            return;

        // enter or exit free mode
        if ( mode == Mode.Free )
            CursorMode.PushFreeMode();
        else
            CursorMode.PopFreeMode();
    }

    /// <summary>
    /// Hides every other active screen as a side effect. It returns false if one refuses to hide or
    /// the requested screen is itself active. It returns true only when at least one other screen
    /// was closed.
    /// </summary>
    private bool CanShowScreen( GuiScreens screenType )
    {
        bool atLeastOneExclusiveScreen = false;
        bool requestedScreenShouldBeHidden = false;
        foreach ( KeyValuePair< GuiScreens, DialogueScreenBase > screenData in _screenCache )
        {
            if ( screenData.Value.IsScreenActive() )
            {
                if ( screenData.Key != screenType )
                {
                    if ( screenData.Value.HideScreen() == false )
                        return false;
                    atLeastOneExclusiveScreen = true;
                }
                else
                    requestedScreenShouldBeHidden = true;
            }
        }

        if ( requestedScreenShouldBeHidden )
            return false;

        return atLeastOneExclusiveScreen;
    }

    private void CloseAllScreens()
    {
        foreach ( KeyValuePair<GuiScreens, DialogueScreenBase> screenData in _screenCache )
        {
            if ( screenData.Value.IsScreenActive() )
                screenData.Value.HideScreen();
        }
    }

    public void SetInputLocked( bool lockStatus )
    {
        _inputLocked = lockStatus;
        // Unlocking with nothing on screen brings back the restorable screen.
        if ( lockStatus == false && GetCurrentScreen() == GuiScreens.None &&
             TopBar != null )
            ApplyInput( _lastRestorableScreen, GuiInputType.Show );
    }

    bool ShowScreen( GuiScreens screenType )
    {
        if ( _screenCache[ screenType ].IsScreenActive() )
            return false; // exit early, we're already showing this screen

        // Chat opens on top without closing the other screens.
        if ( screenType != GuiScreens.Chat )
        {
            CloseAllScreens();
            // A modal screen hides the restorable background; a non-modal one keeps it visible.
            if ( _screenCache[ screenType ].IsModal() && _screenCache.ContainsKey( _lastRestorableScreen ) )
                _screenCache[ _lastRestorableScreen ].OnVisibilityChanged( false );
            else if( _screenCache.ContainsKey( _lastRestorableScreen ) )
                _screenCache[ _lastRestorableScreen ].OnVisibilityChanged( true );
        }

        var openResult = _screenCache[ screenType ].ShowScreen();
        if ( openResult == OpenResult.Opened )
        {
            // Only shortcut screens become the restorable screen.
            if ( IsKeyboardShortcutScreen( screenType ) )
                _lastRestorableScreen = screenType;

            _lastActiveScreen = screenType;
            _lastScreenInCache = _lastRestorableScreen;

            if ( TopBar != null )
                TopBar.SetStyle( _screenCache[ screenType ].GetStyle() );

            SetShortCutMode( _screenCache[ screenType ].GetShortCutMode() );
            Hud.SetBlurEnabled( _screenCache[ screenType ].UsesBlur() );
            ModeChangesCallback( screenType == GuiScreens.BuildMode ? Mode.Lock : Mode.Free );
            Fabric.EventManager.Instance.PostEvent( AudioFabricEvent.Name( AudioFabricGameEvents.UIMenuOpen ) );
            return true;
        }

        ScreenWillNotShowEvent( screenType );
        // A CloseAll result from the screen also hides everything.
        if ( openResult == OpenResult.CloseAll )
            ApplyInput( GuiScreens.None, GuiInputType.Hide );

        return false;
    }

    public bool CloseScreen( GuiScreens screenType )
    {
        if ( CanShowScreen( screenType ) == false )
            return false;

        if ( TopBar != null )
        {
            // _editTransition is a one-shot flag: it keeps the top bar style once and is then
            // cleared.
            if ( _editTransition )
                _editTransition = false;
            else
                TopBar.SetStyle( TopBarStyle.OffScreen );
        }
        else
            ModeChangesCallback( Mode.Lock );

        SetShortCutMode( ShortCutMode.AllShortCuts );
        Hud.SetBlurEnabled( false );

        Fabric.EventManager.Instance.PostEvent( AudioFabricEvent.Name( AudioFabricGameEvents.UIMenuClosed ) );

        // With a top bar, closing anything except BuildMode reopens the restorable screen and
        // reports false.
        if ( TopBar != null && screenType != GuiScreens.BuildMode )
        {
            ApplyInput( _lastRestorableScreen, GuiInputType.Show );
            return false;
        }

        return true;
    }

    public bool IsHudInteractive()
    {
        var currentActiveScreenType = GetCurrentScreen();
        return currentActiveScreenType == GuiScreens.BuildMode ||
               currentActiveScreenType == GuiScreens.EnterPlanetDialogue ||
               currentActiveScreenType == GuiScreens.None;
    }

    public void SetKeepTopBarHidden( bool value )
    {
        _editTransition = value;
    }

    public bool IsIdle()
    {
        return GetCurrentScreen() == GuiScreens.None || 
               GetCurrentScreen() == GuiScreens.BuildMode;
    }

    bool IsKeyboardShortcutScreen( GuiScreens screenType )
    {
        foreach ( var shortcutScreen in _shortcutScreens )
        {
            if ( shortcutScreen == screenType )
                return true;
        }

        return false;
    }
}
