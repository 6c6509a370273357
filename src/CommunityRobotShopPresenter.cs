/*
 * Drives the community robot shop screen. It pages robot listings from a shop service into a list
 * view, prepares each listing for the current player, and loads a chosen robot's model data to
 * preview it in a model view. Injection wires up player level, shop events, tier prices and tier
 * frames. SetListView and SetModelView then hook the view events, and both views must be set
 * before the shop is shown, because RefreshShop and the handlers read them. Shared state is the
 * accumulated robots list, the ids already loaded, the filter and selectedIndex, which the buy,
 * report, feature and remove actions all read. Most service calls raise the loading indicator and
 * clear it on answer or failure.
 */
using System;
using System.Collections.Generic;
using Mothership;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;
using Wintellect.PowerCollections;

internal sealed class CommunityRobotShopPresenter : EditingInputBase, IInjectionAware, IInputComponent, IComponent
{
	void IInjectionAware.OnDependenciesInjected()
	{
		// currentPlayerLevel stays 0 until the first level change arrives, and PrepareRobot
		// compares each listing's required level against it.
		this.PlayerLevel.OnPlayerLevelChanged(delegate(uint level)
		{
			this.currentPlayerLevel = level;
		});
		this.ShopEvents.AddShopShownListener(new Action(this.OnShopShown));
		this.ShopEvents.AddPendingRobotClearedListener(new Action(this.OnPendingRobotCleared));
		this.ShopEvents.AddRobotRequestedListener(new Action<CommunityShopItem>(this.OnRobotRequested));
		// Tier settings are 1-based and clamped into the loaded list: with priceCapTier 10 and
		// only 8 tier amounts, index 9 becomes 7. The cap tier's amount sets both maxPrice and
		// minBalancedPrice, and until this callback runs the field initializers apply.
		this.TierData.RegisterOnTierDataLoaded(delegate(List<float> tierAmounts, List<uint> minLevels, List<uint> minLevelsQuality, List<string> tierImageNames)
		{
			int priceCapIndex = Mathf.Clamp(this.priceCapTier - 1, 0, tierAmounts.Count - 1);
			int balancedMaxIndex = Mathf.Clamp(this.balancedMaxTier - 1, 0, tierAmounts.Count - 1);
			this.maxPrice = (this.minBalancedPrice = tierAmounts[priceCapIndex]);
			this.maxBalancedPrice = tierAmounts[balancedMaxIndex];
		});
		// Tier frames arrive asynchronously, so until then tierFrames is null, and PrepareRobot,
		// ResetRobotList and the tier filter read whatever value is current.
		LoadTierFramesRequest serviceRequest = this.RequestFactory.Create<LoadTierFramesRequest>();
		serviceRequest.SetAnswer(new ServiceAnswer<TierFrames>(delegate(TierFrames answer)
		{
			this.tierFrames = answer.frames;
		}));
		serviceRequest.Execute();
		// The shop service is created here, so HandleEditingInput and RequestNextPage depend on
		// injection having completed.
		this.shopService = new CommunityShopService(this.RequestFactory);
	}

	[Inject]
	internal IServiceRequestFactory RequestFactory { private get; set; }

	[Inject]
	internal ShopPurchaseDialog PurchaseHandler { private get; set; }

	[Inject]
	internal IPlayerLevel PlayerLevel { get; set; }

	[Inject]
	internal PlayerEventSource ShopEvents { private get; set; }

	[Inject]
	internal RobotShopLoadingPresenter LoadingPresenter { private get; set; }

	[Inject]
	internal RobotShopController ShopController { private get; set; }

	[Inject]
	internal IWallet Wallet { private get; set; }

	[Inject]
	internal ITierData TierData { private get; set; }

	/// <summary>
	/// Each list view event passes an index into robots, which must already be loaded and in range.
	/// </summary>
	public void SetListView(RobotShopCommunityListView robotShopCommunityListView)
	{
		this.listView = robotShopCommunityListView;
		this.listView.SetSelectListener(new Action<uint>(this.SelectRobot));
		this.listView.SetBuyRPListener(new Action<uint>(this.BuyWithRP));
		this.listView.SetBuyGCListener(new Action<uint>(this.BuyWithGC));
		this.listView.SetFrameFilterListener(new Action<ShopFilterSelection>(this.OnFrameFilterChanged));
		this.listView.SetRarityFilterListener(new Action<ShopFilterSelection>(this.OnRarityFilterChanged));
		// Pages accumulate: the page number is advanced and OnRobotsReceived appends to the
		// existing list without resetting it.
		this.listView.SetNextPageListener(delegate
		{
			this.filter.SetPage(this.filter.GetPage() + 1U);
			this.RequestNextPage();
		});
		// Claiming earnings shows the collected totals, then reloads the earnings display and the
		// wallet balance; a failure offers the same request as a retry.
		this.listView.OnClaimCommunityShopEarningsEvent += delegate()
		{
			this.LoadingPresenter.NotifyLoading();
			ClaimShopEarningsRequest serviceRequest = this.RequestFactory.Create<ClaimShopEarningsRequest>();
			serviceRequest.SetAnswer(new ServiceAnswer<ShopEarnings>(delegate(ShopEarnings earnings)
			{
				this.LoadingPresenter.NotifyLoadingDone();
				this.listView.ShowCollectedEarningsPopup(earnings.buyCount, earnings.rentCount, earnings.buyProfit, earnings.rentProfit);
				this.RequestEarnings();
				this.Wallet.RefreshBalance();
			}, this.OnRequestFailed(serviceRequest)));
			serviceRequest.Execute();
		};
	}

	public void SetModelView(RobotShopModelView robotShopModelView)
	{
		this.modelView = robotShopModelView;
		this.modelView.OnCloseRequestedEvent += new Action(this.OnCloseRequested);
		this.modelView.OnBuyRPRobotRequestedEvent += new Action(this.OnBuyRPRequested);
		// Buy and report actions from the model view act on selectedIndex, the robot last opened.
		this.modelView.OnBuyGCRobotRequestedEvent += delegate()
		{
			this.BuyWithGC(this.selectedIndex);
		};
		this.modelView.OnDevOnlySetFeaturedRequestedEvent += new Action(this.OnSetFeaturedRequested);
		this.modelView.OnDevOnlyHideFeaturedRequestedEvent += new Action(this.OnHideFeaturedRequested);
		this.modelView.OnDevOnlyRestoreFeaturedRequestedEvent += new Action(this.OnRestoreFeaturedRequested);
		this.modelView.OnRemovePlayerShopSubmissionRequestedEvent += new Action(this.RemoveSubmission);
		// The report targets the robot at selectedIndex, and success and failure both end in
		// OnReportFinished, so the list is reloaded either way.
		this.modelView.OnReportAbuseRequestedEvent += delegate(string message)
		{
			this.LoadingPresenter.NotifyLoading();
			ShopItemReport report = new ShopItemReport();
			report.itemId = this.robots[(int)this.selectedIndex].GetInfo().GetId();
			report.message = message;
			ReportShopItemRequest serviceRequest = this.RequestFactory.Create<ReportShopItemRequest, ShopItemReport>(report);
			serviceRequest.SetAnswer(new ServiceAnswer<bool>(new Action<bool>(this.OnReportAnswered), delegate(ServiceBehaviour behaviour)
			{
				this.OnReportFinished();
			}));
			serviceRequest.Execute();
		};
		this.modelView.OnPreviousRobotRequestedEvent += delegate()
		{
			// Wraps around: with 5 robots, previous from index 0 selects 4, and from index 3
			// selects 2.
			uint robotIndex = (this.selectedIndex == 0U) ? ((uint)(this.robots.Count - 1)) : (this.selectedIndex - 1U);
			this.SelectRobot(robotIndex);
		};
		this.modelView.OnNextRobotRequestedEvent += new Action(this.SelectNextRobot);
	}

	/// <summary>
	/// Quit while the list is showing and shop requests are in flight cancels them and clears the
	/// loading indicator; otherwise the input has no effect here.
	/// </summary>
	public void HandleEditingInput(InputEditingData data)
	{
		if (!this.listView.gameObject.activeInHierarchy)
		{
			return;
		}
		if (data[EditingInputAxis.QUIT] != 0f && this.shopService.HasActiveRequests())
		{
			this.shopService.CancelRequests();
			this.LoadingPresenter.NotifyLoadingDone();
		}
	}

	/// <summary>
	/// Each showing reloads earnings and starts the list again from page 1.
	/// </summary>
	private void OnShopShown()
	{
		this.RefreshShop();
	}

	private void OnPendingRobotCleared()
	{
		this.pendingRobot = null;
	}

	/// <summary>
	/// The requested robot is prepared at once and kept until it is cleared or the model view
	/// closes; each received page checks it by id and reopens it.
	/// </summary>
	private void OnRobotRequested(CommunityShopItem robot)
	{
		this.pendingRobot = robot;
		this.PrepareRobot(robot);
	}

	private void RefreshShop()
	{
		this.RequestEarnings();
		this.ResetRobotList();
	}

	/// <summary>
	/// Builds the error window for failed calls. The OK button first reshows the loading indicator
	/// and then runs MainBehaviour, so a retry set as MainBehaviour shows loading until its own
	/// answer clears it.
	/// </summary>
	private void OnRequestFailed(ServiceBehaviour behaviour)
	{
		this.LoadingPresenter.NotifyLoadingDone();
		GenericErrorData genericErrorData = new GenericErrorData(behaviour.errorTitle, behaviour.errorBody, behaviour.mainText, behaviour.alternativeText, delegate()
		{
			if (behaviour.MainBehaviour != null)
			{
				behaviour.MainBehaviour();
			}
		}, behaviour.Alternative);
		Action onButtonClicked = genericErrorData.onOkClicked;
		genericErrorData.onOkClicked = delegate()
		{
			this.LoadingPresenter.NotifyLoading();
			onButtonClicked();
		};
		ErrorWindow.ShowErrorWindow(genericErrorData, null, true);
	}

	// A failed request's behaviour carries its retry: OK sends the request again.
	private Action<ServiceBehaviour> OnRequestFailed(IServiceRequest request)
	{
		return delegate(ServiceBehaviour behaviour)
		{
			behaviour.MainBehaviour = new Action(request.Execute);
			this.OnRequestFailed(behaviour);
		};
	}

	/// <summary>
	/// Clears all accumulated listings and seen ids, then requests page 1 with 100 items per page;
	/// OnRobotsReceived relies on that 100 to detect the last page.
	/// </summary>
	private void ResetRobotList()
	{
		this.robots = new BigList<CommunityShopItem>();
		this.loadedRobotIds = new Set<uint>();
		this.reachedLastPage = false;
		this.filter.SetPage(1U);
		this.filter.SetPageSize(100U);
		this.listView.SetTierFrames(this.tierFrames);
		this.RequestNextPage();
	}

	/// <summary>
	/// The earnings button is disabled while loading, and on failure an empty earnings record is
	/// shown alongside the standard error window.
	/// </summary>
	private void RequestEarnings()
	{
		this.listView.earningButton.isEnabled = false;
		LoadShopEarningsRequest serviceRequest = this.RequestFactory.Create<LoadShopEarningsRequest>();
		serviceRequest.SetAnswer(new ServiceAnswer<ShopEarnings>(new Action<ShopEarnings>(this.OnEarningsReceived), delegate(ServiceBehaviour behaviour)
		{
			ShopEarnings emptyEarnings = new ShopEarnings();
			this.listView.ShowEarnings(emptyEarnings);
			ErrorWindow.ShowStandardErrorWindow(behaviour);
		}));
		serviceRequest.Execute();
	}

	private void OnEarningsReceived(ShopEarnings earnings)
	{
		this.listView.ShowEarnings(earnings);
	}

	/// <summary>
	/// Failures go to the plain error handler, so the error window's OK runs whatever MainBehaviour
	/// the service set, with no retry added here.
	/// </summary>
	private void RequestNextPage()
	{
		this.LoadingPresenter.NotifyLoading();
		this.shopService.LoadPage(this.filter, new Action<ShopItemsPage>(this.OnRobotsReceived), new Action<ServiceBehaviour>(this.OnRequestFailed));
	}

	/// <summary>
	/// A page shorter than the page size ends paging: 100 items leaves more pages possible, while
	/// 37 marks the last. Ids already in loadedRobotIds are skipped, so overlapping pages add no
	/// duplicates.
	/// </summary>
	private void OnRobotsReceived(ShopItemsPage answer)
	{
		List<CommunityShopItem> receivedRobots = answer.robots;
		if (receivedRobots.Count < 100)
		{
			this.reachedLastPage = true;
		}
		for (int i = 0; i < receivedRobots.Count; i++)
		{
			CommunityShopItem robot = receivedRobots[i];
			if (!this.loadedRobotIds.Contains(robot.GetInfo().GetId()))
			{
				this.PrepareRobot(robot);
				this.loadedRobotIds.Add(robot.GetInfo().GetId());
				this.robots.Add(robot);
			}
			// The pending robot is matched by id even when it was skipped as a duplicate, so the
			// index is that of the listed robot with this id, not of the received instance.
			if (this.pendingRobot != null && robot.GetInfo().GetId() == this.pendingRobot.GetInfo().GetId())
			{
				this.selectedIndex = (uint)this.robots.FindIndex(delegate(CommunityShopItem listed)
				{
					return listed.GetInfo().GetId() == robot.GetInfo().GetId();
				});
			}
		}
		// The second argument tells the view whether another page can be requested.
		this.listView.ShowRobots(this.robots, !this.reachedLastPage);
		this.LoadingPresenter.NotifyLoadingDone();
		// The pending robot is reopened after the list is shown; selectedIndex was updated above
		// only if its id appeared in this page.
		if (this.pendingRobot != null)
		{
			this.SelectRobot(this.pendingRobot);
		}
	}

	/// <summary>
	/// Adjusts a listing for the viewer. It is marked own when its creator equals the connected
	/// user id and buyable when its required level is at most currentPlayerLevel, and its RP cost
	/// is capped in place. Page items are prepared once per id.
	/// </summary>
	private void PrepareRobot(CommunityShopItem robot)
	{
		robot.GetInfo().SetTier(this.tierFrames);
		robot.SetOwn(robot.GetInfo().GetCreator().Equals(ConnectionManager.GetInstance().GetUserId()));
		robot.SetBuyable(robot.GetInfo().GetLevelRequired() <= this.currentPlayerLevel);
		robot.GetInfo().SetRpCost(this.ClampPrice(robot.GetInfo().GetRpCost(), false));
	}

	/// <summary>
	/// Clamps to the range 0 to maxPrice, or with the balance formula to minBalancedPrice to
	/// maxBalancedPrice, then truncates to uint: 450000 with maxPrice 300000 gives 300000, and 1200
	/// stays 1200.
	/// </summary>
	private uint ClampPrice(uint inRP, bool useBalanceFormula)
	{
		float price = 0f;
		if (useBalanceFormula)
		{
			price = Mathf.Clamp((float)inRP, this.minBalancedPrice, this.maxBalancedPrice);
			return (uint)price;
		}
		price = Mathf.Clamp((float)inRP, 0f, this.maxPrice);
		return (uint)price;
	}

	/// <summary>
	/// The index is stored before loading so that later model-view actions use this robot.
	/// </summary>
	private void SelectRobot(uint robotIndex)
	{
		this.selectedIndex = robotIndex;
		this.SelectRobot(this.robots[(int)this.selectedIndex]);
	}

	/// <summary>
	/// Loads the robot's model and colour data by id. On success the preview is shown; on failure
	/// the error window retries the same request.
	/// </summary>
	private void SelectRobot(CommunityShopItem robot)
	{
		this.LoadingPresenter.NotifyLoading();
		LoadShopRobotRequest serviceRequest = this.RequestFactory.Create<LoadShopRobotRequest, uint>(robot.GetInfo().GetId());
		serviceRequest.SetAnswer(new ServiceAnswer<ByteBlobPair>(delegate(ByteBlobPair robotData)
		{
			this.ShowRobotDetails(robot, robotData);
		}, this.OnRequestFailed(serviceRequest)));
		serviceRequest.Execute();
	}

	/// <summary>
	/// Both purchase paths only open the purchase dialog, passing a transaction with the matching
	/// currency type and a default date.
	/// </summary>
	private void BuyWithRP(uint robotIndex)
	{
		CommunityShopItem robot = this.robots[(int)robotIndex];
		RobotShopTransaction transaction = new RobotShopTransaction(RobotShopTransactionType.RPPurchase, robot.GetInfo(), default(DateTime));
		this.PurchaseHandler.Show(transaction);
	}

	private void BuyWithGC(uint robotIndex)
	{
		CommunityShopItem robot = this.robots[(int)robotIndex];
		RobotShopTransaction transaction = new RobotShopTransaction(RobotShopTransactionType.GCPurchase, robot.GetInfo(), default(DateTime));
		this.PurchaseHandler.Show(transaction);
	}

	/// <summary>
	/// Acts on the robot at selectedIndex; on success it notifies listeners and reloads the list if
	/// it is visible.
	/// </summary>
	private void SetFeatured(uint robotIndex)
	{
		this.LoadingPresenter.NotifyLoading();
		uint robotId = this.robots[(int)this.selectedIndex].GetInfo().GetId();
		IServiceResponder serviceRequest = this.RequestFactory.Create<IServiceResponder, uint>(robotId);
		serviceRequest.SetAnswer(new ServiceAnswer<bool>(new Action<bool>(this.OnFeaturedChanged), new Action<ServiceBehaviour>(this.OnFeaturedFailed)));
		serviceRequest.Execute();
	}

	/// <summary>
	/// Follows the same flow as SetFeatured, using the hide request.
	/// </summary>
	private void HideFeatured(uint robotIndex)
	{
		this.LoadingPresenter.NotifyLoading();
		uint robotId = this.robots[(int)this.selectedIndex].GetInfo().GetId();
		HideShopItemRequest serviceRequest = this.RequestFactory.Create<HideShopItemRequest, uint>(robotId);
		serviceRequest.SetAnswer(new ServiceAnswer<bool>(new Action<bool>(this.OnFeaturedChanged), new Action<ServiceBehaviour>(this.OnFeaturedFailed)));
		serviceRequest.Execute();
	}

	/// <summary>
	/// Follows the same flow as SetFeatured, using the restore request.
	/// </summary>
	private void RestoreFeatured(uint robotIndex)
	{
		this.LoadingPresenter.NotifyLoading();
		uint robotId = this.robots[(int)this.selectedIndex].GetInfo().GetId();
		RestoreShopItemRequest serviceRequest = this.RequestFactory.Create<RestoreShopItemRequest, uint>(robotId);
		serviceRequest.SetAnswer(new ServiceAnswer<bool>(new Action<bool>(this.OnFeaturedChanged), new Action<ServiceBehaviour>(this.OnFeaturedFailed)));
		serviceRequest.Execute();
	}

	private void OnFeaturedChanged(bool isSelected)
	{
		this.LoadingPresenter.NotifyLoadingDone();
		this.ShopEvents.NotifyFeaturedChanged();
		this.RefreshIfVisible();
	}

	/// <summary>
	/// Feature changes use the standard error window, with no retry.
	/// </summary>
	private void OnFeaturedFailed(ServiceBehaviour behaviour)
	{
		this.LoadingPresenter.NotifyLoadingDone();
		ErrorWindow.ShowStandardErrorWindow(behaviour);
	}

	private void ShowRobotDetails(CommunityShopItem robot, ByteBlobPair robotData)
	{
		// The flag is true when the required level is 100 or more, and it is passed as the last
		// argument of the preview notification.
		bool isSelected = 100U <= robot.GetInfo().GetLevelRequired();
		this.ShopEvents.NotifyRobotPreviewed(robotData.modelData, robotData.colourData, robot.GetInfo().GetName(), true, isSelected);
		// Previous and next buttons are shown only when there is more than one robot to cycle
		// through.
		bool previousNextButtonsAreActive = this.robots.Count > 1;
		this.modelView.ShowRobot(robot, previousNextButtonsAreActive);
		this.LoadingPresenter.NotifyLoadingDone();
	}

	private void SelectNextRobot()
	{
		// Wraps to 0 after the last robot: with 5 robots, index 4 selects 0 and index 2 selects 3.
		uint robotIndex = (this.selectedIndex == this.robots.Count - 1) ? 0U : (this.selectedIndex + 1U);
		this.SelectRobot(robotIndex);
	}

	/// <summary>
	/// Only stores the rarity and does not reload the list; the frame filter change also sets
	/// rarity and then reloads.
	/// </summary>
	private void OnRarityFilterChanged(ShopFilterSelection raritySelectionMessage)
	{
		this.filter.SetRarity(raritySelectionMessage.rarity);
	}

	/// <summary>
	/// Rebuilds the class filter from a 1-based grid position where 0 means none. A row and a
	/// column give one class, plus the full row and column lists; a row alone gives that row's
	/// classes; a column alone gives that column's classes. For example, classRow 2 with
	/// classColumn 0 fills both the class and row lists from row index 1.
	/// </summary>
	private void OnFrameFilterChanged(ShopFilterSelection frameTypeMessage)
	{
		this.filter.SetCostBand(frameTypeMessage.costBand);
		this.filter.GetClasses().Clear();
		this.filter.GetRowClasses().Clear();
		this.filter.GetColumnClasses().Clear();
		int row = (int)frameTypeMessage.classRow - 1;
		int column = (int)frameTypeMessage.classColumn - 1;
		bool rowSelected = row != -1;
		bool columnSelected = column != -1;
		if (rowSelected)
		{
			// Row width is taken from the first row, and every selected row is read to that width.
			int count = RobotClassGrid.Rows[0].Count;
			for (int i = 0; i < count; i++)
			{
				this.filter.GetRowClasses().Add(RobotClassGrid.Rows[row][i]);
			}
			if (columnSelected)
			{
				this.filter.GetClasses().Add(RobotClassGrid.Rows[row][column]);
				int count2 = RobotClassGrid.Rows.Count;
				for (int j = 0; j < count2; j++)
				{
					this.filter.GetColumnClasses().Add(RobotClassGrid.Rows[j][column]);
				}
			}
			else
			{
				for (int k = 0; k < count; k++)
				{
					this.filter.GetClasses().Add(RobotClassGrid.Rows[row][k]);
				}
			}
		}
		else if (columnSelected)
		{
			int count3 = RobotClassGrid.Rows.Count;
			for (int l = 0; l < count3; l++)
			{
				RobotClass item = RobotClassGrid.Rows[l][column];
				this.filter.GetClasses().Add(item);
				this.filter.GetColumnClasses().Add(item);
			}
		}
		// -1 on both bounds leaves no rating range when tier is 0.
		this.filter.SetMinRating(-1);
		this.filter.SetMaxRating(-1);
		if (frameTypeMessage.tier != 0U)
		{
			// Tier selection 1 covers ids 0 up to frame 0's rating limit minus 1. Selection n covers the
			// previous frame's rating limit up to this frame's rating limit minus 1.
			int index = (int)frameTypeMessage.tier - 1;
			TierFrame tierFrame = this.tierFrames[index];
			this.filter.SetMaxRating((int)tierFrame.GetRatingLimit() - 1);
			this.filter.SetMinRating((int)((index == 0) ? 0U : this.tierFrames[index - 1].GetRatingLimit()));
		}
		// The remaining fields copy straight over, then the list restarts from page 1 if it is
		// visible.
		this.filter.SetSortMode(frameTypeMessage.sortMode);
		this.filter.SetWeapon(frameTypeMessage.weapon);
		this.filter.SetMovement(frameTypeMessage.movement);
		this.filter.SetSearchField(frameTypeMessage.searchField);
		this.filter.SetRarity(frameTypeMessage.rarity);
		this.filter.SetSearchMode(frameTypeMessage.searchMode);
		this.filter.SetSearchText(frameTypeMessage.searchText);
		this.RefreshIfVisible();
	}

	/// <summary>
	/// While the list is hidden, filter changes wait for the next OnShopShown refresh.
	/// </summary>
	private void RefreshIfVisible()
	{
		if (this.listView.gameObject.activeInHierarchy)
		{
			this.ResetRobotList();
		}
	}

	/// <summary>
	/// Removing the listing pays out its earnings: the answer is shown as collected earnings, then
	/// the earnings display, wallet and list refresh.
	/// </summary>
	private void RemoveSubmission()
	{
		this.LoadingPresenter.NotifyLoading();
		uint robotId = this.robots[(int)this.selectedIndex].GetInfo().GetId();
		RemoveShopSubmissionRequest serviceRequest = this.RequestFactory.Create<RemoveShopSubmissionRequest, uint>(robotId);
		serviceRequest.SetAnswer(new ServiceAnswer<ShopEarnings>(new Action<ShopEarnings>(this.OnSubmissionRemoved), this.OnRequestFailed(serviceRequest)));
		serviceRequest.Execute();
	}

	private void OnSubmissionRemoved(ShopEarnings answer)
	{
		this.LoadingPresenter.NotifyLoadingDone();
		this.ShopEvents.NotifySubmissionRemoved();
		this.listView.ShowCollectedEarningsPopup(answer.buyCount, answer.rentCount, answer.buyProfit, answer.rentProfit);
		this.RequestEarnings();
		this.Wallet.RefreshBalance();
		this.RefreshIfVisible();
	}

	/// <summary>
	/// Shared end of a report: clears loading, raises the submission-removed event and reloads the
	/// visible list.
	/// </summary>
	private void OnReportFinished()
	{
		this.LoadingPresenter.NotifyLoadingDone();
		this.ShopEvents.NotifySubmissionRemoved();
		this.RefreshIfVisible();
	}

	/// <summary>
	/// Closing the preview drops the pending robot so that later pages do not reopen it.
	/// </summary>
	private void OnCloseRequested()
	{
		this.pendingRobot = null;
	}

	private void OnBuyRPRequested()
	{
		this.BuyWithRP(this.selectedIndex);
	}

	private void OnSetFeaturedRequested()
	{
		this.SetFeatured(this.selectedIndex);
	}

	private void OnHideFeaturedRequested()
	{
		this.HideFeatured(this.selectedIndex);
	}

	private void OnRestoreFeaturedRequested()
	{
		this.RestoreFeatured(this.selectedIndex);
	}

	private void OnReportAnswered(bool succeeded)
	{
		this.OnReportFinished();
	}

	/// <summary>
	/// The filter persists across refreshes; ResetRobotList resets only its page and page size.
	/// </summary>
	private ShopItemsFilter filter = new ShopItemsFilter();

	private BigList<CommunityShopItem> robots;

	/// <summary>
	/// Ids already added to robots, replaced together with the list.
	/// </summary>
	private Set<uint> loadedRobotIds;

	private bool reachedLastPage;

	/// <summary>
	/// Index into robots of the robot last opened, used by the model-view actions.
	/// </summary>
	private uint selectedIndex;

	private uint currentPlayerLevel;

	private RobotShopCommunityListView listView;

	private RobotShopModelView modelView;

	/// <summary>
	/// These defaults apply until tier data loads; then maxPrice and minBalancedPrice take the cap
	/// tier's amount.
	/// </summary>
	private float maxPrice = 300000f;

	private float minBalancedPrice = 300000f;

	private float maxBalancedPrice = 2235000f;

	private CommunityShopItem pendingRobot;

	private List<TierFrame> tierFrames;

	private CommunityShopService shopService;

	/// <summary>
	/// 1-based tiers that pick the tier amounts for the price cap and the balanced maximum.
	/// </summary>
	public int priceCapTier = 10;

	public int balancedMaxTier = 12;
}
