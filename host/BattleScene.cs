// The battle scenes: an online battle in the game mode the lobby chose (MainSimulationMultiplayer) and a practice battle against bots (MainSimulationSinglePlayerAI), both signed in as pilot.
using UnityEngine;

namespace Host
{
    static class BattleScene
    {
        public static Scene Create<TContext>() where TContext : UnityContext
        {
            return new Scene
            {
                Build = () =>
                {
                    PlayerIOSession.StoreAccountInfo("pilot");
                    if (Time.frameCount == 0)
                    {
                        // Started by itself: the game server is the one the lobby names, and the sign-in is answered before the battle's
                        // clock starts, as the garage's was, so the chat logs in.
                        TextFormatter.ServerAddress = (string)Server.GameServer.Store["lobby"]["address"];
                    }
                    RobotScene.SignIn();
                    Resources.prefabs["MachineTeleport"] = RobotScene.TeleportEffect;
                    WeaponsScene.Parts();
                    MovementScenes.Parts();
                    var context = new GameObject("Context");
                    BattleObjects.Add(context.transform, typeof(TContext) == typeof(SimulationSinglePlayerAIContext));
                    context.AddComponent<TContext>();
                },
                Command = BattleObjects.Command,
                Report = () =>
                {
                    foreach (Rigidbody body in Resources.FindObjectsOfTypeAll<Rigidbody>())
                    {
                        if (body.gameObject.activeInHierarchy)
                        {
                            Debug.Log("t=" + Time.time.ToString("0.00") + " robot " + body.name + " at " + body.position.ToString("F2") + (body.isKinematic ? " (kinematic)" : ""));
                        }
                    }
                    foreach (Simulation.CubeRotor rotor in Resources.FindObjectsOfTypeAll<Simulation.CubeRotor>())
                    {
                        Debug.Log("t=" + Time.time.ToString("0.00") + " rotor " + rotor.transform.parent.name + "/" + rotor.name + (rotor.isHidden ? " (scripts paused)" : ""));
                    }
                },
            };
        }
    }
}
