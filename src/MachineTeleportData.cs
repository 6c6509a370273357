/*
 * On Start, gives the injected LegView settings the inspector-assigned ExplosionPrefab as its
 * Root, so injection must happen before Start runs.
 */
using UnityEngine;

using Svelto.IoC;

public sealed class MachineTeleportData : MonoBehaviour
{
    public GameObject ExplosionPrefab;

    private LegView _settings;

    [Inject]
    internal LegView Settings
    {
        private get { return _settings; }
        set { _settings = value; }
    }

    void Start()
    {
        Settings.Root = ExplosionPrefab;
    }
}
