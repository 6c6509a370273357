/// <summary>
/// Holds a single handler. Setting a new one replaces the old, and raising with none set throws.
/// </summary>
internal abstract class TwoArgEventBase<T0, T1> : EventSourceBase {
	private System.Action<T0, T1> handler;
	public void SetHandler(System.Action<T0, T1> handler) {
		this.handler = handler;
	}
	protected void Raise(T0 first, T1 second) {
		this.handler(first, second);
	}
}
