/*
 * Relays each character input it is handed to every listener registered through the add and remove
 * methods, which change one shared delegate field.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.ES.Legacy;

internal sealed class CharacterInputComponent : MachineTrackerBase, IInputCharacterSource, IInputComponent, IComponent
{
	private Action<InputCharacterData> onCharacterInput;

	public CharacterInputComponent()
	{
	}

	/// <summary>
	/// Synchronized locks on this instance, so concurrent add and remove calls cannot lose a
	/// subscriber.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCharacterInputListener(Action<InputCharacterData> value)
	{
		this.onCharacterInput += value;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCharacterInputListener(Action<InputCharacterData> value)
	{
		this.onCharacterInput -= value;
	}

	public void HandleCharacterInput(InputCharacterData input)
	{
		// With no listener registered the input goes nowhere.
		this.onCharacterInput?.Invoke(input);
	}
}
