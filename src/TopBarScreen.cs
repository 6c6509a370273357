/*
 * Adapts a Mothership.TopBar to the dialogue-screen interface: showing or hiding drives the TopBar
 * and then notifies listeners, and the remaining queries return fixed answers.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.ES.Legacy;
using UnityEngine;

internal sealed class TopBarScreen : DialogueScreenBase, IComponent
{
	public Mothership.TopBar topBarGUI;

	/// <summary>
	/// Both delegates start with a no-op entry that callers hold no reference to, so Invoke in
	/// ShowScreen and HideScreen has a target even with no listeners added.
	/// </summary>
	private Action delegate_screenshown = new Action(() => {
		return;
	} );

	private Action delegate_screenhidden = new Action(() => {
		return;
	} );

	public TopBarScreen()
	{
	}

	/// <summary>
	/// Exposes the same TopBar under another name.
	/// </summary>
	public Mothership.TopBar BuildModeFeature
	{
		get { return this.topBarGUI; }
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnShowListener(Action value)
	{
		this.delegate_screenshown += value;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnShowListener(Action value)
	{
		this.delegate_screenshown -= value;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddOnHideListener(Action value)
	{
		this.delegate_screenhidden += value;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveOnHideListener(Action value)
	{
		this.delegate_screenhidden -= value;
	}

	public GuiScreens GetGuiScreen()
	{
		return GuiScreens.TopBar;
	}

	public TopBarStyle GetStyle()
	{
		return TopBarStyle.Default;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.AllShortCuts;
	}

	public bool UsesBlur()
	{
		return true;
	}

	public bool IsModal()
	{
		return false;
	}

	public void OnVisibilityChanged(bool value)
	{
	}

	public OpenResult ShowScreen()
	{
		this.topBarGUI.Show();
		this.delegate_screenshown.Invoke();
		return default(OpenResult);
	}

	public bool HideScreen()
	{
		this.topBarGUI.Hide();
		this.delegate_screenhidden.Invoke();
		// Reports the hide as done without checking the TopBar.
		return true;
	}

	public bool IsScreenActive()
	{
		// Returns false when no TopBar is assigned instead of reading it.
		if (this.topBarGUI == null)
		{
			return false;
		}
		return this.topBarGUI.IsActive();
	}

	public void SetStyle(TopBarStyle style)
	{
		this.topBarGUI.SetDisplayStyle(style);
	}

	public void SetBuildMode(bool enabled)
	{
		this.topBarGUI.EnableBuildMode(enabled);
	}

	public void SetLeagueButtonActive(bool enabled)
	{
		// Exactly one of the two league buttons is active after each call.
		if (enabled)
		{
			this.topBarGUI.leagueActiveButton.SetActive(true);
			this.topBarGUI.leagueInactiveButton.SetActive(false);
		}
		else
		{
			this.topBarGUI.leagueActiveButton.SetActive(false);
			this.topBarGUI.leagueInactiveButton.SetActive(true);
		}
	}
}
