/// <summary>
/// Completes a service request synchronously by answering with a copy of
/// SessionStorage.matchProperties, creating an empty dictionary there first if none exists.
/// SetAnswer must be called before Execute, which reads the answer's succeed callback. OnComplete
/// handlers accumulate, and Execute sets progress to 1 and fires them with true.
/// </summary>
internal sealed class DictionaryRequestTask : Svelto.ServiceLayer.IAnswerOnComplete<System.Collections.Generic.Dictionary<string, string>>, IDictionaryRequestTask, Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask
{
	private Svelto.ServiceLayer.IServiceAnswer<System.Collections.Generic.Dictionary<string, string>> answer;

	private System.Action<bool> onComplete;

	private bool done;

	private float currentProgress;

	public bool isDone
	{
		get
		{
			return this.done;
		}
	}

	private void SetDone(bool value)
	{
		this.done = value;
	}

	public float progress
	{
		get
		{
			return this.currentProgress;
		}
	}

	private void SetProgress(float value)
	{
		this.currentProgress = value;
	}

	public Svelto.Tasks.IAbstractTask OnComplete(System.Action<bool> onComplete)
	{
		this.onComplete += onComplete;
		return this;
	}

	public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<System.Collections.Generic.Dictionary<string, string>> answer)
	{
		this.answer = answer;
		return this;
	}

	public void Execute()
	{
		if (SessionStorage.matchProperties == null)
		{
			SessionStorage.matchProperties = new System.Collections.Generic.Dictionary<string, string>();
		}
		// The answer receives a new dictionary, so changes made by the consumer do not alter the
		// stored match properties.
		if (this.answer.succeed != null)
		{
			this.answer.succeed(new System.Collections.Generic.Dictionary<string, string>(SessionStorage.matchProperties));
		}
		this.SetDone(true);
		this.SetProgress(1f);
		if (this.onComplete != null)
		{
			this.onComplete(true);
		}
	}
}
