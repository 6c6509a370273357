using System;
using System.Runtime.CompilerServices;
using Svelto.ES.Legacy;
using Svelto.IoC;

sealed partial class EditingToolSwitcher : EditingInputBase, IInjectionAware, IInputComponent, IComponent
{
    /// <summary>
    /// Synchronized locks this instance while the delegate list changes.
    /// </summary>
    [MethodImpl( MethodImplOptions.Synchronized )]
    public void AddToolChangedListener( Action<EditingTool> listener )
    {
        onEditToolChanged += listener;
    }

    [MethodImpl( MethodImplOptions.Synchronized )]
    public void RemoveToolChangedListener( Action<EditingTool> listener )
    {
        onEditToolChanged -= listener;
    }

    void IInjectionAware.OnDependenciesInjected()
    {
        // The tool always starts as Build.
        SetEditTool( EditingTool.Build );
        CursorMode.OnSwitch += OnEditModeChanged;
    }

    void EditingInputBase.HandleEditingInput( InputEditingData inputData )
    {
        if (!_isResponsive) return;

        // An axis value above 0.5 counts as pressed. Build is checked first, so it wins when both
        // axes are pressed.
        if( inputData[EditingInputAxis.CUBE_MANIPULATOR] > 0.5f && GetCurrentTool() != EditingTool.Build )
            ToggleTool( EditingTool.Build );
        else if( inputData[EditingInputAxis.PAINT_APPLICATOR] > 0.5f && GetCurrentTool() != EditingTool.Paint )
            ToggleTool( EditingTool.Paint );
    }

    [Inject]
    internal ICursorMode CursorMode
    {
        private get; set;
    }

    public EditingTool GetCurrentTool()
    {
        return _currentTool;
    }

    void SetEditTool(EditingTool tool)
    {
        _currentTool = tool;
    }

    /// <summary>
    /// The argument is not read: any tool other than Build becomes Build, and Build becomes Paint.
    /// </summary>
    public void ToggleTool(EditingTool tool)
    {
        if( !_isResponsive )
            return;

        if( GetCurrentTool() != EditingTool.Build )
        {
            SetEditTool( EditingTool.Build );
            onEditToolChanged( GetCurrentTool() );
        }
        else if( GetCurrentTool() != EditingTool.Paint )
        {
            SetEditTool( EditingTool.Paint );
            onEditToolChanged( GetCurrentTool() );
        }
    }

    internal void SetLocked(bool isLocked)
    {
        _isResponsive = !isLocked;
    }

    void OnEditModeChanged(Mode mode)
    {
        // Input is accepted only while the cursor is in Lock mode. SetLocked can override this
        // until the next mode switch.
        _isResponsive = mode == Mode.Lock;
    }

    bool _isResponsive;
    EditingTool _currentTool;

    /// <summary>
    /// The empty delegate lets the event be invoked without a null check.
    /// </summary>
    Action<EditingTool> onEditToolChanged = delegate{};
}
