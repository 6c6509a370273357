/*
 * Builds one game object through the injected factory each time the command executes, passing a
 * name read from StringDecoder; the factory property must be set before Execute runs.
 */
using UnityEngine;

using Svelto.Command;
using Svelto.Factories;
using Svelto.IoC;


using System.Text;

internal sealed class BuildGameObjectCommand : ICommand {
    IGameObjectFactory gameObjectFactory;

    [Inject] internal IGameObjectFactory GameObjectFactory { private get { return gameObjectFactory; } set { gameObjectFactory = value; } }

    public void Execute() {
        BuildGameObject();
    }

    private void BuildGameObject() {
        GameObjectFactory.Build(StringDecoder.GetString(28884317));
    }
}
