internal sealed class GameObjectEventHub {
    /// <summary>
    /// Starts with an empty handler, so Notify works with no listeners attached.
    /// </summary>
    private System.Action<UnityEngine.GameObject> objectListeners = delegate(UnityEngine.GameObject obj) {
    };

    public GameObjectEventHub() {
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddObjectListener(System.Action<UnityEngine.GameObject> listener) {
        this.objectListeners = (System.Action<UnityEngine.GameObject>) System.Delegate.Combine(this.objectListeners, listener);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveObjectListener(System.Action<UnityEngine.GameObject> listener) {
        this.objectListeners = (System.Action<UnityEngine.GameObject>) System.Delegate.Remove(this.objectListeners, listener);
    }

    public void Notify(UnityEngine.GameObject obj) {
        this.objectListeners(obj);
    }
}
