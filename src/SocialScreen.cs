/*
 * Adapts a Social panel to the dialogue screen contract. Showing and hiding forward to the panel,
 * and every show then invokes the opened listeners. The fixed answers describe a full-screen,
 * non-modal, blurred screen that allows only GUI shortcuts.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.ES.Legacy;
using UnityEngine;
using Utility;

internal sealed class SocialScreen : DialogueScreenBase, IComponent
{
    public Social social;
    private System.Action onOpened;
    /// <summary>
    /// Static, so every instance shares one do-nothing delegate, created by the first constructor
    /// that finds it null.
    /// </summary>
    private static System.Action emptyAction;

    public SocialScreen()
    {
        if (emptyAction == null)
        {
            emptyAction = DoNothing;
        }

        // The shared do-nothing delegate keeps onOpened non-null, so ShowScreen can invoke it without
        // a null check.
        onOpened = emptyAction;
    }

    /// <summary>
    /// Both listener methods lock on this instance while changing onOpened.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddVisibilityListener(System.Action listener)
        => onOpened += listener;
    [MethodImpl(MethodImplOptions.Synchronized)]
    
    public void RemoveVisibilityListener(System.Action listener)
        => onOpened -= listener;

    public GuiScreens GetGuiScreen() => GuiScreens.Social;
    public TopBarStyle GetStyle() => TopBarStyle.FullScreenInterface;
    public bool IsModal() => false;
    public ShortCutMode GetShortCutMode() => ShortCutMode.OnlyGUINoSwitching;
    public bool UsesBlur() => true;
    public void OnVisibilityChanged(bool visible) { }
    public OpenResult ShowScreen()
    {
        social.Show();
        onOpened();

        // Always returns the default OpenResult, whatever the panel did.
        return default(OpenResult);
    }

    public bool HideScreen()
    {
        social.Hide();
        return true;
    }

    public bool IsScreenActive()
    {
        // Only this method checks for a missing panel; ShowScreen and HideScreen call into social
        // directly.
        if (social == null)
        {
            return false;
        }

        return social.IsActive();
    }

    private static void DoNothing() { }
}
