using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

/// <summary>
/// Fetches the tier table once and caches it in static lists on FirstBattleFlag, so later requests
/// answer from memory without a server round trip.
/// </summary>
internal sealed class LoadTierDataRequest : AutoRegenRequestBase, IOperationRequest, IAnswerOnComplete<CubeDataSet>, IServiceRequest, IAbstractTask, ITask
{
	private System.Action<bool> completed;

	private bool _isDone;

	private float _progress;

	public LoadTierDataRequest() : base(ErrorCode2.LOAD_TIER_DATA, 0)
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	private void AddCompletedListener(System.Action<bool> value)
	{
		this.completed += value;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	private void RemoveCompletedListener(System.Action<bool> value)
	{
		this.completed -= value;
	}

	public bool isDone
	{
		get
		{
			return this._isDone;
		}
	}

	private void setIsDone(bool value)
	{
		this._isDone = value;
	}

	public float progress
	{
		get
		{
			return this._progress;
		}
	}

	private void setProgress(float value)
	{
		this._progress = value;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<CubeDataSet> answer)
	{
		this.answer = answer;
		return this;
	}

	public IAbstractTask OnComplete(System.Action<bool> onComplete)
	{
		this.completed += onComplete;
		return this;
	}

	protected override byte GetOperationCode()
	{
		return 7;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest
		{
			Parameters = new System.Collections.Generic.Dictionary<byte, object>(),
			OperationCode = this.GetOperationCode()
		};
	}

	/// <summary>
	/// Cached path: when the first list is already filled, the answer and completion callbacks fire
	/// synchronously inside Execute and nothing is sent.
	/// </summary>
	public override void Execute()
	{
		if (FirstBattleFlag.tierRatings != null)
		{
			IServiceAnswer<CubeDataSet> serviceAnswer = this.answer as IServiceAnswer<CubeDataSet>;
			this.setIsDone(true);
			this.setProgress(1f);
			if (serviceAnswer != null && serviceAnswer.succeed != null)
			{
				serviceAnswer.succeed.Invoke(new CubeDataSet(FirstBattleFlag.tierRatings, FirstBattleFlag.tierCosts, FirstBattleFlag.tierNumCubes, FirstBattleFlag.tierNames, FirstBattleFlag.tierExtras));
			}
			if (this.completed != null)
			{
				this.completed(true);
			}
		}
		else
		{
			base.Execute();
		}
	}

	public void ClearParameterCache()
	{
		// Clears only parameterCache; the five cached lists stay, so Execute keeps serving the cached data
		// after this call.
		FirstBattleFlag.parameterCache = null;
	}

	protected override void HandleResponse(OperationResponse response)
	{
		IServiceAnswer<CubeDataSet> answer = this.answer as IServiceAnswer<CubeDataSet>;
		System.Collections.Generic.List<float> list = new System.Collections.Generic.List<float>();
		System.Collections.Generic.List<uint> list2 = new System.Collections.Generic.List<uint>();
		System.Collections.Generic.List<uint> list3 = new System.Collections.Generic.List<uint>();
		System.Collections.Generic.List<string> list4 = new System.Collections.Generic.List<string>();
		System.Collections.Generic.List<uint> list5 = new System.Collections.Generic.List<uint>();
		System.Collections.Generic.Dictionary<string, Hashtable> hashtable = (System.Collections.Generic.Dictionary<string, Hashtable>)((System.Collections.Generic.Dictionary<byte, object>)response.Parameters)[1];
		// Entries are keyed by decimal strings; numeric ordering puts "10" after "9" so the five
		// lists line up with tier index order.
		System.Collections.Generic.SortedDictionary<string, Hashtable> sortedDictionary = new System.Collections.Generic.SortedDictionary<string, Hashtable>(hashtable, new LoadTierDataRequest.NumericStringComparer());
		foreach (Hashtable hashtable2 in sortedDictionary.Values)
		{
			// Missing keys fall back to 0 or the empty string, so every tier adds exactly one item
			// to each list and the lists stay the same length.
			float num = 0f;
			if (hashtable2.ContainsKey("0"))
			{
				num = (float)Convert.ToDouble(hashtable2["0"]);
			}
			uint num2 = 0u;
			if (hashtable2.ContainsKey("1"))
			{
				num2 = Convert.ToUInt32(hashtable2["1"]);
			}
			uint num3 = 0u;
			if (hashtable2.ContainsKey("2"))
			{
				num3 = Convert.ToUInt32(hashtable2["2"]);
			}
			string text = string.Empty;
			if (hashtable2.ContainsKey("c"))
			{
				text = Convert.ToString(hashtable2["c"]);
			}
			uint num4 = 0u;
			if (hashtable2.ContainsKey("b"))
			{
				num4 = Convert.ToUInt32(hashtable2["b"]);
			}
			list.Add(num);
			list2.Add(num2);
			list3.Add(num3);
			list4.Add(text);
			list5.Add(num4);
		}
		FirstBattleFlag.tierRatings = list;
		FirstBattleFlag.tierCosts = list2;
		FirstBattleFlag.tierNumCubes = list3;
		FirstBattleFlag.tierNames = list4;
		FirstBattleFlag.tierExtras = list5;
		this.setIsDone(true);
		this.setProgress(1f);
		// The success callback is deferred through onSuccess, while completed fires immediately below,
		// so completion listeners can run before the answer is delivered.
		this.onSuccess = delegate()
		{
			if (answer != null && answer.succeed != null)
			{
				answer.succeed.Invoke(new CubeDataSet(FirstBattleFlag.tierRatings, FirstBattleFlag.tierCosts, FirstBattleFlag.tierNumCubes, FirstBattleFlag.tierNames, FirstBattleFlag.tierExtras));
			}
		};
		if (this.completed != null)
		{
			this.completed(true);
		}
	}

	private sealed class NumericStringComparer : System.Collections.Generic.IComparer<string>
	{
		public NumericStringComparer()
		{
		}

		/// <summary>
		/// Throws FormatException on non-numeric keys; the subtraction only stays correct while the
		/// difference fits in an int.
		/// </summary>
		public int Compare(string x, string y)
		{
			int num = Convert.ToInt32(x);
			int num2 = Convert.ToInt32(y);
			return num - num2;
		}
	}
}
