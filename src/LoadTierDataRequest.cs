/*
 * Fetches per-tier cube data and caches it in static FirstBattleFlag lists, so later Execute calls
 * can skip the request. Execute answers straight from those lists when tierRatings is set and
 * otherwise defers to the base request. HandleResponse parses the reply, fills the five lists,
 * then fires completed and the deferred answer callback. SetAnswer and OnComplete must be called
 * before Execute, since both paths read them when they finish.
 */
using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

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

	/// <summary>
	/// Adds the listener straight to the completed delegate; both the cached path in Execute and
	/// HandleResponse call it with true.
	/// </summary>
	public IAbstractTask OnComplete(System.Action<bool> onComplete)
	{
		this.completed += onComplete;
		return this;
	}

	/// <summary>
	/// The code returned here is the one CreateOperationRequest stamps on the request.
	/// </summary>
	protected override byte GetOperationCode()
	{
		return 7;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		// The request carries no parameters; only the operation code identifies it.
		return new OperationRequest
		{
			Parameters = new System.Collections.Generic.Dictionary<byte, object>(),
			OperationCode = this.GetOperationCode()
		};
	}

	public override void Execute()
	{
		// A non-null tierRatings means an earlier response was stored, so the answer is built from
		// the cached lists, and succeed runs before completed with no deferral through onSuccess.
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
		System.Collections.Generic.List<float> ratings = new System.Collections.Generic.List<float>();
		System.Collections.Generic.List<uint> costs = new System.Collections.Generic.List<uint>();
		System.Collections.Generic.List<uint> numCubes = new System.Collections.Generic.List<uint>();
		System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
		System.Collections.Generic.List<uint> extras = new System.Collections.Generic.List<uint>();
		// Parameter 1 must be a Dictionary<string, Hashtable> keyed by tier number as text; a
		// missing key or another type makes this line throw.
		System.Collections.Generic.Dictionary<string, Hashtable> tiers = (System.Collections.Generic.Dictionary<string, Hashtable>)response.Parameters[1];
		// Sorting numerically keeps tiers in number order, e.g. keys "0","1","2","10" come out
		// 0,1,2,10 rather than the ordinal 0,1,10,2.
		System.Collections.Generic.SortedDictionary<string, Hashtable> sortedTiers = new System.Collections.Generic.SortedDictionary<string, Hashtable>(tiers, new LoadTierDataRequest.NumericStringComparer());
		foreach (Hashtable tier in sortedTiers.Values)
		{
			// Each field is optional: a missing key leaves 0 or an empty name, so the five lists
			// always stay the same length and index i refers to the same tier in all of them.
			float rating = 0f;
			if (tier.ContainsKey("0"))
			{
				rating = (float)Convert.ToDouble(tier["0"]);
			}
			uint cost = 0u;
			if (tier.ContainsKey("1"))
			{
				cost = Convert.ToUInt32(tier["1"]);
			}
			uint cubeCount = 0u;
			if (tier.ContainsKey("2"))
			{
				cubeCount = Convert.ToUInt32(tier["2"]);
			}
			string name = string.Empty;
			if (tier.ContainsKey("c"))
			{
				name = Convert.ToString(tier["c"]);
			}
			uint extra = 0u;
			if (tier.ContainsKey("b"))
			{
				extra = Convert.ToUInt32(tier["b"]);
			}
			ratings.Add(rating);
			costs.Add(cost);
			numCubes.Add(cubeCount);
			names.Add(name);
			extras.Add(extra);
		}
		// Storing the lists in FirstBattleFlag is what lets later Execute calls take the cached
		// path.
		FirstBattleFlag.tierRatings = ratings;
		FirstBattleFlag.tierCosts = costs;
		FirstBattleFlag.tierNumCubes = numCubes;
		FirstBattleFlag.tierNames = names;
		FirstBattleFlag.tierExtras = extras;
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
		/// Converts both keys to int and returns their difference, e.g. "9" against "10" gives -1,
		/// so 9 sorts first; a non-numeric key makes Convert.ToInt32 throw.
		/// </summary>
		public int Compare(string x, string y)
		{
			int num = Convert.ToInt32(x);
			int num2 = Convert.ToInt32(y);
			return num - num2;
		}
	}
}
