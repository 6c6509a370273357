/*
 * Drives robot upload from the garage. On injection it subscribes to garage and player events and
 * sends four service requests, whose answers fill the submission list, the submission count and
 * limit, the size prices and the colour palette. Callers attach the views and the thumbnail
 * creator through the Bind methods. An upload request from the trigger view passes a chain of
 * checks and then waits for a wallet change. OnWalletChanged then renders a thumbnail, prices the
 * robot from its bounding box and sunk cubes, and shows the submission view. Confirming that view
 * sends the upload, and ReplyResult updates the count and refreshes the balance.
 */
using System;
using System.Collections.Generic;
using Mothership;
using Mothership.Garage.Thumbnail;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;
#pragma warning disable 0414
#pragma warning disable 1591
internal sealed class RobotUploadPresenter : IInjectionAware
{
    void IInjectionAware.OnDependenciesInjected()
    {
        GarageEvents.AddGarageSlotRemovedListener(GarageSlotRemoved);
        GarageEvents.AddGarageChangedListener(RequestUploadMachineInfo);
        GarageEvents.AddGarageSlotChangedListener(OnGarageSlotChanged);
        
        // The answers arrive asynchronously; until the list, prices and palette are all present,
        // OnWalletChanged returns early.
        IGetRobotSubmissionListRequest request = ServiceRequests.Create<IGetRobotSubmissionListRequest>();
        request.SetAnswer(new ServiceAnswer<RobotSubmissionList>(delegate(RobotSubmissionList answer)
        {
            m_robotSubmissionList = answer.list;
        }));
        request.Execute();
        
        IGetRobotSubmissionLimitsRequest request2 = ServiceRequests.Create<IGetRobotSubmissionLimitsRequest>();
        request2.SetAnswer(new ServiceAnswer<RobotSubmissionLimits>(delegate(RobotSubmissionLimits answer)
        {
            // Count and limit both start at 0 until this answer arrives, so an earlier upload
            // attempt fails the limit check (0 >= 0).
            m_robotSubmissionCount = answer.submittedCount;
            m_robotSubmissionLimit = answer.maximumCount;
        }));
        request2.Execute();
        
        IRetrieveRobotPermissionsRequest request3 = ServiceRequests.Create<IRetrieveRobotPermissionsRequest>();
        request3.SetAnswer(new ServiceAnswer<CubePermissionList>(delegate(CubePermissionList answer)
        {
            m_sizePrices = answer.cubePermissions;
        }));
        request3.Execute();
        
        IRetrieveColorPaletteRequest request4 = ServiceRequests.Create<IRetrieveColorPaletteRequest>();
        request4.SetAnswer(new ServiceAnswer<ColorPaletteData>(SetColorPaletteData));
        request4.Execute();
        
        // Keeps the local submission count in step when a submission is removed elsewhere.
        ApplicationLifecycle.AddSubmissionRemovedListener(DecrementSubmissionCount);
    }
    
    [Inject]
    internal ViewStateService GarageEvents
    {
        private get
        {
            return this.m_garageEvents;
        }
        set
        {
            this.m_garageEvents = value;
        }
    }
    
    [Inject]
    internal IServiceRequestFactory ServiceRequests
    {
        private get
        {
            return this.m_serviceRequests;
        }
        set
        {
            this.m_serviceRequests = value;
        }
    }

    [Inject]
    internal RobotShopLoadingPresenter LoadingPresenter
    {
        private get
        {
            return this.m_loadingPresenter;
        }
        set
        {
            this.m_loadingPresenter = value;
        }
    }
    
    [Inject]
    internal PlayerEventSource ApplicationLifecycle
    {
        private get
        {
            return this.m_applicationLifecycle;
        }
        set
        {
            this.m_applicationLifecycle = value;
        }
    }
    
    [Inject]
    internal IWallet Wallet
    {
        private get
        {
            return this.m_wallet;
        }
        set
        {
            this.m_wallet = value;
        }
    }
    
    [Inject]
    internal UploadStatusService UploadStatusProvider
    {
        private get
        {
            return this.m_uploadStatusProvider;
        }
        set
        {
            this.m_uploadStatusProvider = value;
        }
    }
    
    [Inject]
    internal ICubeDepotData CubeDepot
    {
        private get
        {
            return this.m_cubeDepot;
        }
        set
        {
            this.m_cubeDepot = value;
        }
    }
    
	[Inject]
    internal ICubeCatalog CubeCatalog
    {
        private get
        {
            return this.m_cubeCatalog;
        }
        set
        {
            this.m_cubeCatalog = value;
        }
    }
    
	[Inject]
    internal PlayerMachineSet RobotDesignProvider
    {
        private get
        {
            return this.m_robotDesignProvider;
        }
        set
        {
            this.m_robotDesignProvider = value;
        }
    }

    /// <summary>
    /// RequestUploadMachineInfo and OnTriggerUploadRequested use this view, so it must be bound
    /// before garage events or upload requests arrive.
    /// </summary>
    public void BindTriggerUploadView(TriggerUploadView view)
    {
        this.m_triggerUploadView = view;
        this.m_triggerUploadView.OnTriggerUploadRequestedEvent += OnTriggerUploadRequested;
    }

    /// <summary>
    /// Confirming in this view runs Upload, and its camera events re-render the thumbnail.
    /// </summary>
    public void BindRobotSubmissionView(RobotSubmissionView view)
    {
        this.m_robotSubmissionView = view;
        this.m_robotSubmissionView.OnUploadConfirmedEvent += Upload;
        this.m_robotSubmissionView.CameraTransformationUpdated += view_CameraTransformationUpdated;
        this.m_robotSubmissionView.CameraTransformationUpdateStopped += view_CameraTransformationUpdateStopped;
    }

    /// <summary>
    /// OnWalletChanged and the thumbnail refreshes use the creator, so it must be bound before an
    /// upload is triggered.
    /// </summary>
    public void BindThumbnailCreator(ThumbnailCreator creator)
    {
        this.m_thumbnailCreator = creator;
    }

    /// <summary>
    /// Checks run in order and stop at the first failure: a non-zero garage block reason, the
    /// submission limit, an unavailable upload service, then a blocked one. If all pass, nothing is
    /// shown yet; the next wallet change drives OnWalletChanged with the current balances.
    /// </summary>
    private void OnTriggerUploadRequested()
    {
        if (GarageEvents.GetUploadBlockReason() != 0u)
        {
            m_triggerUploadView.ShowUploadError(Localizer<LocalizedKey>.GetInstance().Translate(StringDecoder.GetString(28960727)));
            return;
        }

        if (m_robotSubmissionCount >= m_robotSubmissionLimit)
        {
            m_triggerUploadView.ShowUploadError(Localizer<LocalizedKey>.GetInstance().Translate(StringDecoder.GetString(28960753)));
            return;
        }

        UploadStatusService.Status status = UploadStatusProvider.GetStatus();
        if (status == UploadStatusService.Status.Unavailable)
        {
            m_triggerUploadView.ShowUploadError(Localizer<LocalizedKey>.GetInstance().Translate(StringDecoder.GetString(28959771)));
            return;
        }

        if (status == UploadStatusService.Status.Blocked)
        {
            m_triggerUploadView.ShowUploadError(Localizer<LocalizedKey>.GetInstance().Translate(StringDecoder.GetString(28959814)));
            return;
        }

        // OnWalletChanged removes this listener itself, once the data it needs is present.
        Wallet.AddWalletChangedListener(OnWalletChanged);
    }

    /// <summary>
    /// Loading is shown first, and both ReplyResult and the failure delegate clear it; the texture
    /// sent is the thumbnail made in OnWalletChanged.
    /// </summary>
    private void Upload(string robotName, string description)
    {
        LoadingPresenter.NotifyLoading();
        RobotUploadDependency dependency = new RobotUploadDependency(GarageEvents.GetSelectedRobotId(), robotName, description, m_renderTexture);
        IUploadRobotRequest request = ServiceRequests.Create<IUploadRobotRequest, RobotUploadDependency>(dependency);
        request.SetAnswer(new ServiceAnswer<bool>(ReplyResult, delegate(ServiceBehaviour behaviour)
        {
            LoadingPresenter.NotifyLoadingDone();
            ErrorWindow.ShowStandardErrorWindow(behaviour);
        }));
        request.Execute();
    }

    private void SetColorPaletteData(ColorPaletteData rsp)
    {
        m_colorPaletteData = rsp;
    }

    /// <summary>
    /// Only activates the trigger view; garage changes, slot removals and slot changes all lead
    /// here.
    /// </summary>
    private void RequestUploadMachineInfo()
    {
        this.m_triggerUploadView.SetActive(true);
    }

    private void OnWalletChanged(uint softCurrency, uint hardCurrency)
    {
        // While any of the three answers is missing it returns without removing the listener, so a
        // later wallet change tries again.
        if (m_robotSubmissionList == null || m_sizePrices == null || m_colorPaletteData == null)
        {
            return;
        }

        Wallet.RemoveWalletChangedListener(OnWalletChanged);
        // A new thumbnail texture is allocated on each pass, and later camera updates re-render
        // and hand this texture to the view.
        m_renderTexture = m_thumbnailCreator.AllocateNewThumbnail();
        m_thumbnailCreator.RenderThumbnail(ThumbnailCreator.Positioning.CopyGameCameraTransformation, true);

        uint cubeCount = (uint) GarageEvents.GetSelectedRobotCubeCount();
        RobotSubmissionListEntry submissionEntry = null;
        // Picks the first entry in list order whose cube limit is at least the cube count; for
        // example, limits 100, 500 and 2000 with 350 cubes pick the 500 entry.
        for (var i = 0; i < m_robotSubmissionList.Count; i++)
        {
            if (cubeCount <= m_robotSubmissionList[i].GetCubeLimit())
            {
                submissionEntry = m_robotSubmissionList[i];
                break;
            }
        }

        // When no entry covers this many cubes, an error is logged and no view is shown, with the
        // wallet listener already removed.
        if (submissionEntry == null)
        {
            Utility.Console.LogError(new string[] { StringDecoder.GetString(28959852) });
            return;
        }

        uint premiumCost = 0u;
        uint softCost = 0u;
        uint hardCost = 0u;
        var isPremium = false;

        var size = new Byte3();
        MachineModel machineModel = RobotDesignProvider.GetCurrentMachineModel();
        IEnumerator<ScaleTable> cubes = machineModel.GetMachineMap().GetCubes().GetEnumerator();
        // Finds the bounding box of the cube grid positions and whether any cube uses a premium
        // palette colour; an empty model skips this and keeps size as constructed.
        if (cubes.MoveNext())
        {
            ScaleTable cube = cubes.Current;
            isPremium |= m_colorPaletteData[cube.paletteIndex].isPremium;
            Byte3 position = cube.gridLocation;
            byte minX = position.x;
            byte minY = position.y;
            byte minZ = position.z;
            byte maxX = minX;
            byte maxY = minY;
            byte maxZ = minZ;
            while (cubes.MoveNext())
            {
                cube = cubes.Current;
                isPremium |= m_colorPaletteData[cube.paletteIndex].isPremium;
                position = cube.gridLocation;
                minX = Math.Min(minX, position.x);
                minY = Math.Min(minY, position.y);
                minZ = Math.Min(minZ, position.z);
                maxX = Math.Max(maxX, position.x);
                maxY = Math.Max(maxY, position.y);
                maxZ = Math.Max(maxZ, position.z);
            }

            // Each axis is max minus min, so x from 2 to 9 gives 7 and a robot one cube wide
            // measures 0.
            size.x = (byte) (maxX - minX);
            size.y = (byte) (maxY - minY);
            size.z = (byte) (maxZ - minZ);
        }

        // The largest axis is priced through the size table, and that price counts toward the hard
        // cost.
        hardCost += ComputeSubmissionCost(Mathf.Max(new int[] { size.x, size.y, size.z }));

        // Sunk cubes come from the last garage slot change; each cube type is priced from its
        // depot entry only when IsCubeInDepot accepts it.
        foreach (KeyValuePair<uint, uint> keyValuePair in m_currentMachineModel.sunkCubes)
        {
            if (CubeDepot.IsCubeInDepot((CubeTypeID) keyValuePair.Key, true))
            {
                Balance depotData = CubeDepot.GetDepotData((CubeTypeID) keyValuePair.Key);
                // A soft price of uint.MaxValue sends the hard price to the premium cost instead;
                // for example, 3 such cubes at hard price 10 add 30 to the premium cost.
                if (depotData.softCurrency == uint.MaxValue)
                {
                    premiumCost += keyValuePair.Value * depotData.hardCurrency;
                }
                else
                {
                    softCost += keyValuePair.Value * depotData.softCurrency;
                    hardCost += keyValuePair.Value * depotData.hardCurrency;
                }
            }
        }

        // Both costs are raised to at least 1, which also keeps the divisor in
        // ComputeSubmissionMultiplier non-zero.
        if (softCost == 0u)
        {
            softCost = 1u;
        }

        if (hardCost == 0u)
        {
            hardCost = 1u;
        }

        // Example: premium 30 and hard 10 give (30 + 10) / 10 = 4, and no premium cubes give 1.
        float multiplier = ComputeSubmissionMultiplier(premiumCost, hardCost);
        uint uploadCost = submissionEntry.ComputeUploadCost(softCost, multiplier);
        uint softValue = submissionEntry.ComputeSoftCurrencyValue(softCost);
        uint hardValue = submissionEntry.ComputeHardCurrencyValue(hardCost, premiumCost);
        // Affordability is judged only against the soft balance passed in by the wallet event.
        bool canAfford = uploadCost <= softCurrency;
        bool hasPremiumCubes = premiumCost != 0u;
        m_robotSubmissionView.Show(GarageEvents.GetSelectedRobotName(), m_renderTexture, hardValue, softValue, uploadCost, canAfford, hasPremiumCubes, isPremium);
    }

    /// <summary>
    /// Returns the payment of the first table entry whose byte threshold is at least fileSize. A
    /// match lowers lastThreshold to i, and every later index is then above it. Example: thresholds
    /// 10, 20 and 40 with size 15 pick 20. With no match the result is 0.
    /// </summary>
    private uint ComputeSubmissionCost(int fileSize)
    {
        var result = 0U;
        int lastThreshold = m_sizePrices.Count - 1;
        
        for (var i = 0; i < m_sizePrices.Count; i++)
        {
            BiggerThan biggerThan = this.m_sizePrices[i];
            
            if (biggerThan.GetBytes() >= fileSize && i <= lastThreshold)
            {
                result = biggerThan.GetPayment();
                lastThreshold = i;
            }
        }

        return result;
    }

    private float ComputeSubmissionMultiplier(uint premiumCost, uint hardCost)
    {
        if (premiumCost == 0u)
        {
            return 1f;
        }

        // The uint sum wraps if it exceeds uint.MaxValue, and that happens before the float
        // division.
        var num = premiumCost + hardCost;
        return num / (float) hardCost;
    }

    private void view_CameraTransformationUpdated()
    {
        CreateCurrentRenderTexture(true);
    }

    private void view_CameraTransformationUpdateStopped()
    {
        CreateCurrentRenderTexture(false);
    }

    /// <summary>
    /// The camera-update event passes true, so the camera transformation is not reset; the
    /// update-stopped event passes false, so it is.
    /// </summary>
    private void CreateCurrentRenderTexture(bool preserveExistingPosition)
    {
        bool resetCameraTransformation = !preserveExistingPosition;
        m_thumbnailCreator.RenderThumbnail(ThumbnailCreator.Positioning.CopyGameCameraTransformation, resetCameraTransformation);
        m_robotSubmissionView.UpdateThumbnail(m_renderTexture);
    }

    /// <summary>
    /// The count rises only on success; in both cases loading is cleared and the wallet balance
    /// refreshed.
    /// </summary>
    private void ReplyResult(bool saveSuccessful)
    {
        if (saveSuccessful)
        {
            m_robotSubmissionCount++;
        }
        else
        {
            ErrorWindow.ShowErrorWindow(new GenericErrorData(StringDecoder.GetString(28961730), StringDecoder.GetString(28959933), StringDecoder.GetString(28837885), null), null, true);
        }
        
        LoadingPresenter.NotifyLoadingDone();
        Wallet.RefreshBalance();
    }

    /// <summary>
    /// Unsigned, so a count of 0 stays 0 rather than wrapping to uint.MaxValue.
    /// </summary>
    private void DecrementSubmissionCount()
    {
        if (m_robotSubmissionCount > 0u)
        {
            m_robotSubmissionCount--;
        }
    }

    private void GarageSlotRemoved(uint id)
    {
        RequestUploadMachineInfo();
    }

    /// <summary>
    /// Stores the slot data that OnWalletChanged reads the sunk cubes from.
    /// </summary>
    private void OnGarageSlotChanged(GarageSlotDependency rsp)
    {
        this.m_currentMachineModel = rsp;
        RequestUploadMachineInfo();
    }

    private TriggerUploadView m_triggerUploadView;

    private RobotSubmissionView m_robotSubmissionView;

    private ThumbnailCreator m_thumbnailCreator;

    /// <summary>
    /// Filled by service answers and null until they return; OnWalletChanged checks these before
    /// use.
    /// </summary>
    private List<RobotSubmissionListEntry> m_robotSubmissionList;
    
    private List<BiggerThan> m_sizePrices;
    
    private ColorPaletteData m_colorPaletteData;
    
    /// <summary>
    /// Local copy of the submitted count, raised by ReplyResult and lowered by
    /// DecrementSubmissionCount.
    /// </summary>
    private uint m_robotSubmissionCount;
    
    private uint m_robotSubmissionLimit;
    
    private Texture2D m_renderTexture;
    
    private GarageSlotDependency m_currentMachineModel;
    
    private ViewStateService m_garageEvents;
    
    private IServiceRequestFactory m_serviceRequests;
    
    private RobotShopLoadingPresenter m_loadingPresenter;
    
    private PlayerEventSource m_applicationLifecycle;

    private IWallet m_wallet;

    private UploadStatusService m_uploadStatusProvider;

    private ICubeDepotData m_cubeDepot;

    private ICubeCatalog m_cubeCatalog;

    private PlayerMachineSet m_robotDesignProvider;
}
