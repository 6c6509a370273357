/// <summary>
/// Immutable pairing of a batch id with its items. The list is stored and returned by reference.
/// </summary>
internal sealed class ItemBatch {
	private int batchId;
	private System.Collections.Generic.List<MatchItem> items;
	public ItemBatch(int batchId, System.Collections.Generic.List<MatchItem> items) {
		this.SetBatchId(batchId);
		this.SetItems(items);
	}
	public int GetBatchId() {
		return this.batchId;
	}
	private void SetBatchId(int value) {
		this.batchId = value;
	}
	public System.Collections.Generic.List<MatchItem> GetItems() {
		return this.items;
	}
	private void SetItems(System.Collections.Generic.List<MatchItem> value) {
		this.items = value;
	}
}
