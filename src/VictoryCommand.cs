/*
 * Carries out a won round in a fixed order: it marks the state Won, announces the round end, stops
 * the mech legs, builds and runs a VictorySequence, and then shows a victory label. A coroutine on
 * TaskRunner polls the label's animation, and once the animation stops it posts a closing sound
 * and shows the battle stats screen. All dependencies arrive by property injection and must be set
 * before Execute.
 */
using System.Collections;
using Fabric;
using Simulation;
using Svelto.Command;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

internal sealed class VictoryCommand : ICommand
{
	[Inject]
	public IObjectBuilder ObjectBuilder { private get; set; }

	[Inject]
	public IGameObjectFactory GameObjectFactory { private get; set; }

	[Inject]
	public GameStateFlags BattleState { private get; set; }

	[Inject]
	public GuiScreenManager GuiController { private get; set; }

	[Inject]
	public IAttackStateEvents RoundEvents { private get; set; }

	[Inject]
	public IBattleServices BattleServices { private get; set; }

	[Inject]
	internal ICubeMechLegs MechLegs { private get; set; }

	public void Execute()
	{
		BattleState.SetResult(GameStateResult.Won);
		RoundEvents.RoundEnded(true);
		MechLegs.Stop();
		VictorySequence sequence = ObjectBuilder.Build<VictorySequence>();
		sequence.Execute();
		ShowVictoryLabel();
	}

	private void ShowVictoryLabel()
	{
		GameObject victoryLabel = GameObjectFactory.Build(StringDecoder.GetString(28927315));
		victoryLabel.GetComponent<VictoryLabelSetter>().SetVictoryLabel(Localizer<LocalizedKey>.GetInstance().Translate(StringDecoder.GetString(28927373)));
		EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.Pit_End_Victory), EventAction.PlaySound);
		TaskRunner.Instance.Run(WaitForLevelUpClose(victoryLabel.GetComponent<Animation>()), true);
	}

	private IEnumerator WaitForLevelUpClose(Animation animation)
	{
		// Checks once per frame, yielding null, until the animation stops. If the animation is not
		// playing at the start, the screen opens on the first run.
		while (animation.isPlaying)
		{
			yield return null;
		}
		EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.Gui_LevelUp_Close), EventAction.PlaySound);
		GuiController.ApplyInput(GuiScreens.BattleStatsScreen, GuiInputType.Show);
	}
}
