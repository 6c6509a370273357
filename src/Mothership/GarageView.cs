using System;
using System.Collections.Generic;
using UnityEngine;
using Svelto.SignalChain;

namespace Mothership
{
    /// <summary>
    /// This is the View script related to the GarageView.prefab
    /// It sets up the displayed info of the garage slots and dialogs.
    /// </summary>
    public sealed class GarageView : MonoBehaviour, IInjectionAware, IChainListener
    {
        #region Editor Controlled Variables

        /// <summary>
        /// Reference to the GarageSlot prefab
        /// </summary>
        public GameObject    garageSlotObject;

        /// <summary>
        /// Reference to the AddNewGarageSlot prefab
        /// </summary>
        public GameObject    addNewGarageSlotObject;
        public UIButton      AddNewGarageSlotBtn;
        public GameObject    addNewGarageSlotActiveObj;
        public GameObject    addNewGarageSlotLockedObj;
        
        /// <summary>
        /// Reference to the BuyNewRobotSlot prefab
        /// </summary>
        public GameObject    buyNewRobotSlotObject;

        /// <summary>
        /// Reference to the left arrow button
        /// </summary>
        public GameObject    leftArrowButton;

        /// <summary>
        /// Reference to the right arrow button
        /// </summary>
        public GameObject    rightArrowButton;

        /// <summary>
        /// Margin between slots and buttons
        /// </summary>
        [Tooltip( "Margin between slots and buttons" )]
        public float         Margin = 10f;

        /// <summary>
        /// Width of a single garage slot
        /// </summary>
        [Tooltip( "Sprite indicating the width of a slot" )]
        public UISprite      garageSlotWidthSpriteHelper;

        /// <summary>
        /// Width of the arrow button
        /// </summary>
        [Tooltip( "Sprite indicating the width of an arrow" )]
        public UISprite      arrowSprite;

        /// <summary>
        /// Reference to the dismantle button
        /// </summary>
        public GameObject    dismantleBtn;

        /// <summary>
        /// Reference to confirmation dialog
        /// </summary>
        public UIPanel       confirmDialog;

        /// <summary>
        /// Reference to not enough money dialog
        /// </summary>
        public UIPanel       notEnoughMoneyDialog;

        /// <summary>
        /// Reference to the price of buying a new garage
        /// </summary>
        public UILabel       garageSlotCostLabel;

        /// <summary>
        /// Reference to the label describing the current garage
        /// </summary>
        public UILabel       currentGarageNameLabel;

        /// <summary>
        /// Robot rating label
        /// </summary>
        public UILabel       currentRobotRatingLabel;

        /// <summary>
        /// Number of cubes label
        /// </summary>
        public UILabel       currentNumberCubesLabel;

        public UILabel       bayNumberLabel;

        public UILabel       addNewGarageSlotLockedLabel;
        
        /// <summary>
        /// Name of the robot
        /// </summary>
        public UIInputWithFocusEvents    robotNameInput;

        /// <summary>
        /// UI Slider used to slide the garages
        /// </summary>
        public UISlider      _slider;

        /// <summary>
        /// The panel containing the slider
        /// </summary>
        public UISliderPanelMover  _sliderPanel;
        #endregion

        #region Dependencies

        [Svelto.IoC.Inject]
        internal ViewStateService    RobotNameController { private get; set; }

        [Svelto.IoC.Inject]
        internal IGarageContext      GarageContext { private get; set; }

        [Svelto.IoC.Inject]
        internal IThumbnailLoader    ThumbnailLoader { private get; set; }

        [Svelto.IoC.Inject]
        internal ITierData           TierData { private get; set; }

        [Svelto.IoC.Inject]
        internal GuiScreenManager    NavigationService { private get; set; }

        internal void SetPurchaseFlow(IGaragePurchaseFlow purchaseFlow)
        {
            _purchaseFlow = purchaseFlow;
        }

        private IGaragePurchaseFlow GetPurchaseFlow()
        {
            return _purchaseFlow;
        }

        internal void SetGarageCommands(IGarageCommands garageCommands)
        {
            _garageCommands = garageCommands;
        }

        private IGarageCommands GetGarageCommands()
        {
            return _garageCommands;
        }
        #endregion

        #region Fields

        /// <summary>
        /// A list with the current garage 
        /// </summary>
        private List<GarageSlotDependency>   garageSlotDependencies;

        /// <summary>
        ///  Currently active robot index
        /// </summary>
        private uint                   currentRobotIndex;

        /// <summary>
        /// A list with the currently active garage slots
        /// </summary>
        private List<GarageSlot>             garageSlots = new List<GarageSlot>( );

        /// <summary>
        ///  true if garage is currently active
        /// </summary>
        private bool                         isActive;

        /// <summary>
        /// Index of the first slot in the currently displayed window 
        /// </summary>
        private int currentTopIndex = -1;

        /// <summary>
        /// Current screen width
        /// </summary>
        private int                    currentScreenWidth = -1;

        /// <summary>
        /// Current screen height
        /// </summary>
        private int                    currentScreenHeight = -1;
        private bool                   ignoreOnChange = false;

        private UISliderMouseWheelScroller _mouseWheelScroller;
        private SliderStage            _syncState;
        private  IGaragePurchaseFlow _purchaseFlow;
        private  IGarageCommands     _garageCommands;

        private float                 regularTierRatingMax = 300000f;
        private float                 megaTierRatingMin = 300000f;
        private float                 megaTierRatingMax = 2.235e6f;
        #endregion

        #region Editor Variables
        public string thumbnailTierText = StringDecoder.GetString( 28962554 );

        /// <summary>
        /// The tier number for the cutoff for a regular-sized robot (mega = 0).
        /// </summary>
        public int maxRegularTier = 10;

        /// <summary>
        /// The tier number for the cutoff for a megabot-sized robot (regular = 0).
        /// </summary>
        public int maxMegaTier = 12;
        #endregion

        #region Implementation of IInjectionAware
        void IInjectionAware.OnDependenciesInjected()
        {
            RobotNameController.SetView( this );

            // Setup the robot name input field
            UIEventListener listener = robotNameInput.GetComponent<UIEventListener>( );
            listener.onSelect = RobotNameController.OnRobotNameFocused;
            robotNameInput.OnInputLoseFocus += new Action( OnRobotNameChange );

            // This will be called when the robot tiers are loaded.
            TierData.RegisterOnTierDataLoaded((List<float> tierRatings, List<uint> tierCosts, List<uint> tierNumCubes, List<string> tierNames) =>
            {
                // Tier numbers are 1-based, so 10 selects index 9. The clamp keeps the index
                // inside the received list.
                int regMaxTier = Mathf.Clamp(maxRegularTier - 1, 0, tierRatings.Count - 1);
                int megaMaxTier = Mathf.Clamp(maxMegaTier - 1, 0, tierRatings.Count - 1);
                // The mega range starts where the regular range ends, so the two rating bands
                // adjoin. The field defaults apply until tier data arrives.
                regularTierRatingMax = megaTierRatingMin = tierRatings[regMaxTier];
                megaTierRatingMax = tierRatings[megaMaxTier];
            });

            ThumbnailLoader.RegisterOnThumbnailReady( new Action<UniqueSlotIdentifier, Texture2D>( ThumbnailReady ) );

            ignoreOnChange = true;
            _slider.onChange.Add( new EventDelegate(() => SlidePanel()));
            ignoreOnChange = false;
        }
        #endregion

        #region Unity Messages

        void OnDestroy()
        {
            // Detaches this view so the controller keeps no reference to a destroyed object.
            RobotNameController.SetView( null );
        }

        void Awake()
        {
            garageSlotObject.SetActive( false );
            addNewGarageSlotObject.SetActive( false );
            buyNewRobotSlotObject.SetActive( false );
            // The screen starts hidden until Show is called.
            Hide();

            leftArrowButton.GetComponent<UIButton>( ).onClick.Add( new EventDelegate( handleLeftButtonClick ) );
            rightArrowButton.GetComponent<UIButton>( ).onClick.Add( new EventDelegate( handleRightButtonClick ) );
            _mouseWheelScroller = _slider.GetComponent<UISliderMouseWheelScroller>();
        }
        #endregion

        #region Public methods

        public void Listen( object message )
        {
            // Two message kinds are handled: a ButtonType for the purchase dialogs and shop
            // shortcut, and a uint garage index to select. Anything else is ignored.
            if( message is ButtonType )
            {
                ButtonType buttonType = (ButtonType)message;
                switch( buttonType )
                {
                    case ButtonType.Purchase:
                        GetPurchaseFlow().StartPurchase();
                        break;
                    case ButtonType.Confirm:
                        GetPurchaseFlow().ConfirmPurchase();
                        break;
                    case ButtonType.Cancel:
                        // Cancel both cancels the pending purchase and closes its dialog.
                        GetPurchaseFlow().CancelPurchase();
                        GetPurchaseFlow().ClosePurchaseDialog();
                        break;
                    case ButtonType.FromGarageToShop:
                        NavigationService.HandleShortCut( GuiScreens.RobotShop );
                        break;
                }
            }
            else if( message is uint )
            {
                uint garageSlot = (uint)message;
                GetGarageCommands().SelectGarage( garageSlot );
            }
        }

        public void SlidePanel()
        {
            // Set while code moves the slider itself. Without it, writing _slider.value would
            // re-enter here and recompute the top index from a rounded slider value.
            if( ignoreOnChange )
            {
                return;
            }
            // get the value of the slider
            int totalIndexCount = 2 + garageSlotDependencies.Count;
            int maxVisibleSlots = garageSlots.Count;
            int localMaxTopIndex = totalIndexCount - maxVisibleSlots;

            // The slider's 0..1 value maps onto top indices 0..localMaxTopIndex. With 10 indices
            // and 7 slots, a value of 0.5 gives 1.5, which rounds to top index 2. SetupSlots
            // clamps the result afterwards.
            float floatIndex = 0.0f + ( UIProgressBar.current.value * localMaxTopIndex );
            int newTopIndex = Mathf.RoundToInt( floatIndex );

            currentTopIndex = newTopIndex;

            SetupSlots( );
        }

        /// <summary>
        /// Show the screen
        /// </summary>
        public void Show()
        {
            isActive = true;
            // Initially turn on the display range
            currentTopIndex = -1;
            this.gameObject.SetActive( true );

            this.confirmDialog.gameObject.SetActive( false );
            this.notEnoughMoneyDialog.gameObject.SetActive( false );
        }

        /// <summary>
        /// Hide the screen
        /// </summary>
        public void Hide()
        {
            isActive = false;
            this.gameObject.SetActive( false );
        }

        /// <summary>
        /// Returns true if screen in active
        /// </summary>
        /// <returns></returns>
        public bool IsActive()
        {
            return isActive;
        }

        /// <summary>
        /// True if screen width is set.
        /// </summary>
        /// <returns>True if screen width is set to new value</returns>
        private bool CheckIfScreenResized()
        {
            // Check if screen resized
            if( UnityEngine.Screen.width == currentScreenWidth && UnityEngine.Screen.height == currentScreenHeight )
            {
                return false;
            }

            float fullWidth = UnityEngine.Screen.width;

            // Subtract left and right arrows margin
            fullWidth -= ( 2f * Margin + arrowSprite.width ) * 2f;

            // Subtract new garage
            fullWidth -= garageSlotWidthSpriteHelper.width;

            // There is _at least_ one left garage slot,
            // and margin between each dependency
            int newSlotsTotal = 3;

            float marginWidth = garageSlotWidthSpriteHelper.width + Margin;
            fullWidth -= marginWidth * 2f;

            // The remaining width is filled in pairs, one slot per side. Example: screen 1920,
            // Margin 10, arrow 40, slot 200 gives 1920 - 120 - 200 - 420 = 1180. Then 1180 / 420
            // truncates to 2 pairs, so 3 + 4 = 7 slots.
            int maxSlots = (int)( fullWidth / ( marginWidth * 2f ) );
            newSlotsTotal += maxSlots * 2;

            // Add or remove slots if needed
            if( garageSlots.Count < newSlotsTotal )
            {
                int remainingSlotsToAdd = newSlotsTotal - garageSlots.Count;
                for( int i = 0; i < remainingSlotsToAdd; ++i )
                {
                    // The template is deactivated in Awake, and Instantiate keeps that state.
                    // Clones therefore stay hidden until SetupSlots activates them.
                    GameObject go = GameObject.Instantiate<GameObject>( garageSlotObject );
                    go.transform.SetParent( garageSlotObject.transform.parent, false );
                    var garageSlot = go.GetComponent<GarageSlot>();
                    garageSlots.Add( garageSlot );
                }
            }
            else if( newSlotsTotal < garageSlots.Count )
            {
                int remainingSlotsToRemove = garageSlots.Count - newSlotsTotal;
                for( int i = 0; i < remainingSlotsToRemove; ++i )
                {
                    // Slots are removed from the end, so indices of the remaining slots stay
                    // valid.
                    GameObject.Destroy( garageSlots[ garageSlots.Count - 1 ].gameObject );
                    garageSlots.RemoveAt( garageSlots.Count - 1 );
                }
            }

            // Stored only after the slot list matches, so the next call returns false until the
            // screen size changes again. The initial -1 values make the first call always rebuild.
            currentScreenWidth = UnityEngine.Screen.width;
            currentScreenHeight = UnityEngine.Screen.height;
            return true;
        }

        /// <summary>
        /// Called by Unity
        /// </summary>
        void Update()
        {
            // Check for screen resize
            if( CheckIfScreenResized() )
            {
                SetupSlots();
            }

            // Advances one step per frame: enable the foreground widget, then force a slider
            // update on the following frame, then idle.
            switch( _syncState )
            {
                case SliderStage.SlideFgStart:
                    _slider.foregroundWidget.enabled = true;
                    _syncState = SliderStage.SlideFgWait;
                    break;
                case SliderStage.SlideFgWait:
                    _slider.ForceUpdate( );
                    _syncState = SliderStage.SlideDone;
                    break;
                case SliderStage.SlideDone:
                    break;
            }
        }

        /// <summary>
        /// Setups Garageslot's robots from list
        /// </summary>
        /// <param name="_garageSlotDependencyList"></param>
        /// <param name="activeIndex"></param>
        /// <param name="maxNumberOfSlots"></param>
        internal void SetGarageData( List<GarageSlotDependency> _garageSlotDependencyList, uint activeIndex, uint maxNumberOfSlots )
        {
            garageSlotDependencies = _garageSlotDependencyList;
            currentRobotIndex = activeIndex;

            int totalSlots = Mathf.Max( 1, _garageSlotDependencyList.Count + 2 );
            // Wheel speed shrinks as the list grows: 8 robots give 10 entries and 1.0 per step.
            // Max(1, …) prevents division by zero.
            _mouseWheelScroller.scrollSpeed = 10.0f / totalSlots;

            // Once the robot count reaches the limit, the add-slot button is locked and its label
            // shows the limit.
            if( _garageSlotDependencyList.Count >= maxNumberOfSlots )
            {
                addNewGarageSlotActiveObj.SetActive( false );
                addNewGarageSlotLockedObj.SetActive( true );
                AddNewGarageSlotBtn.isEnabled = false;
                addNewGarageSlotLockedLabel.text = string.Format( Localization.Get( StringDecoder.GetString( 28962574 ) ), maxNumberOfSlots );   // Locked Object Label update
            }
            else
            {
                addNewGarageSlotActiveObj.SetActive( true );
                addNewGarageSlotLockedObj.SetActive( false );
                AddNewGarageSlotBtn.isEnabled = true;
            }

            // Marks the relayout as code-driven so the slider is moved to the new top index
            // without calling SlidePanel back.
            ignoreOnChange = true;
            SetupSlots( );
            ignoreOnChange = false;
        }

        /// <summary>
        /// Shifts the left-most slot index leftwards.
        /// </summary>
        private void handleLeftButtonClicked()
        {
            // Marks this as code-driven, so SetupSlots pushes the new position to the slider
            // without re-entering SlidePanel.
            ignoreOnChange = true;
            if( currentTopIndex > 0 )
            {
                currentTopIndex -= 1;
            }
            SetupSlots();
            ignoreOnChange = false;
        }

        /// <summary>
        /// Shifts the left-most slot index rightwards.
        /// </summary>
        private void handleRightButtonClicked()
        {

            ignoreOnChange = true;
            // Limited to the last robot here. SetupSlots then clamps it further to the real
            // maximum top index.
            if( currentTopIndex < ( garageSlotDependencies.Count - 1 ) )
            {
                currentTopIndex += 1;
            }
            SetupSlots();
            ignoreOnChange = false;
        }

        /// <summary>
        /// Shows the thumbnail on the visible slot displaying the given robot.
        /// </summary>
        /// <param name="uniqueSlotId">Identifier of the robot slot.</param>
        /// <param name="thumbnail">The thumbnail that came back.</param>
        /// <remarks>If the thumbnail is null, nothing happens.</remarks>
        public void ThumbnailReady( UniqueSlotIdentifier uniqueSlotId, Texture2D thumbnail )
        {
            if( thumbnail == null )
            {
                return;
            }

            // Matches by uniqueSlotId against visible robots only. A null texture is dropped
            // before this.
            for( int i = 0; i < this.VisibleDependencyCount( ); i++ )
            {
                int slotItem;
                int garageSlotItem;
                this.GetCurrentSlotAndDependencyItems( i, out slotItem, out garageSlotItem );

                var garageSlotDependency = garageSlotDependencies[ garageSlotItem ];
                if( garageSlotDependency.uniqueSlotId.Equals( uniqueSlotId ) )
                {
                    garageSlots[ slotItem ].ShowThumbnail( thumbnail );
                }

            }

        }

        /// <summary>
        /// Returns the number of robot slots visible in the current window.
        /// </summary>
        /// <returns></returns>
        private int VisibleDependencyCount( )
        {
            // 'All the dependencies'
            var totalIndexCount = 2 + garageSlotDependencies.Count;
            // 'Current subset being displayed'
            var garageSlotsDependencyCount = garageSlots.Count;
            // 'Index of the current top slot within the collection being displayed'
            var localMaxTopIndex = totalIndexCount - garageSlotsDependencyCount;
            if( localMaxTopIndex < 0 )
            {
                localMaxTopIndex = 0;
            }

            // Also resolves the -1 sentinel and clamps currentTopIndex, so calling this can move
            // the window.
            if( currentTopIndex == -1 )
            {
                int garageSlotHalfCount = garageSlotsDependencyCount / 2;
                currentTopIndex = (int)currentRobotIndex - garageSlotHalfCount;
            }

            int currentMaxTopIndex = localMaxTopIndex;

            if( currentTopIndex < 0 )
            {
                currentTopIndex = 0;
            }
            if( currentTopIndex > currentMaxTopIndex )
            {
                currentTopIndex = currentMaxTopIndex;
            }
            // The number of robots from the top index onwards, capped by the slot count. With 10
            // robots, 7 slots and top index 5 it gives 5 robots, which leaves 2 slots for the two
            // trailing buttons.
            var count = garageSlotDependencies.Count - currentTopIndex;
            if( count > garageSlots.Count )
            {
                count = garageSlots.Count;
            }
            return count;
        }

        private void GetCurrentSlotAndDependencyItems( int item, out int slotItem, out int garageSlotItem )
        {
            slotItem = -1;
            garageSlotItem = -1;
            var totalIndexCount = 2 + garageSlotDependencies.Count;
            // 'Total element count'
            var maxVisibleSlots = garageSlots.Count;
            var localMaxTopIndex = totalIndexCount - maxVisibleSlots;
            if( localMaxTopIndex < 0 )
            {
                localMaxTopIndex = 0;
            }
            if( currentTopIndex == -1 )
            {
                int garageSlotHalfCount = maxVisibleSlots / 2;
                currentTopIndex = (int)currentRobotIndex - garageSlotHalfCount;
            }
            int currentMaxTopIndex = localMaxTopIndex;

            if( currentTopIndex < 0 )
            {
                currentTopIndex = 0;
            }
            if( currentTopIndex > currentMaxTopIndex )
            {
                currentTopIndex = currentMaxTopIndex;
            }
            int itemsToDraw = this.VisibleDependencyCount();

            int slotIndex = 0;
            for( int i = 0; i < itemsToDraw; ++i )
            {
                int index = currentTopIndex + i;

                if( item == i )
                {
                    garageSlotItem = index;
                    slotItem = slotIndex;
                    break;
                }

                slotIndex += 1;
                slotIndex %= garageSlots.Count;
            }
        }
        /// <summary>
        /// Setups the visible slots
        /// </summary>
        public void SetupSlots()
        {
            int slotIndex;

            // Total
            int totalIndexCount = 2 + garageSlotDependencies.Count;
            // Total window 'width'
            int maxVisibleSlots = garageSlots.Count;
            int localMaxTopIndex = totalIndexCount - maxVisibleSlots;
            if( localMaxTopIndex < 0 )
            {
                localMaxTopIndex = 0;
            }
            // -1 means the window has not been placed yet. It is then centred on the current
            // robot: with 7 slots and robot 5 the top index becomes 2. The clamps below then keep
            // it within range.
            if( currentTopIndex == -1 )
            {
                int garageSlotHalfCount = maxVisibleSlots / 2;
                currentTopIndex = (int)currentRobotIndex - garageSlotHalfCount;
            }

            int currentMaxTopIndex = localMaxTopIndex;

            if( currentTopIndex < 0 )
            {
                currentTopIndex = 0;
            }
            if( currentTopIndex > currentMaxTopIndex )
            {
                currentTopIndex = currentMaxTopIndex;
            }

            // The slider is pushed only for code-driven changes (arrows, new data). During a drag
            // the slider already holds the value and is left alone.
            if( ignoreOnChange )
            {
                _slider.value = currentTopIndex / (float)localMaxTopIndex;
                _slider.ForceUpdate( );
            }

            // Arrows and slider appear only when the window cannot show every robot plus both
            // buttons.
            bool draw_left = maxVisibleSlots < totalIndexCount;

            // place garage slots panel properly. If drag/arrows are shown, draw to the right of them
            Vector3 startPosition = garageSlotObject.transform.localPosition;
            if( draw_left )
            {
                // The template's position is the centre of the row, so the first slot starts half
                // a window to the left. With 7 slots, width 200 and Margin 10, that shift is 3 *
                // 210 = 630. Integer division keeps the odd middle slot on the centre.
                startPosition.x -= ( maxVisibleSlots / 2 ) * ( garageSlotWidthSpriteHelper.width + Margin );
            }
            else
            {
                startPosition.x -= ( totalIndexCount / 2 ) * ( garageSlotWidthSpriteHelper.width + Margin );
            }

            if( draw_left )
            {
                Vector3 arrowPosition = startPosition;
                // The left arrow sits half a slot plus half an arrow left of the first slot's
                // centre.
                arrowPosition.x -= garageSlotWidthSpriteHelper.width / 2;
                arrowPosition.x -= arrowSprite.width / 2;
                arrowPosition.y = leftArrowButton.transform.localPosition.y;
                leftArrowButton.transform.localPosition = arrowPosition;
                // Disabled at the left end of the range.
                leftArrowButton.GetComponent<UIButton>().isEnabled = currentTopIndex != 0;
                leftArrowButton.gameObject.SetActive( true );
                
                _slider.gameObject.SetActive( true );
            }
            else
            {
                leftArrowButton.gameObject.SetActive( false );
                
                _slider.gameObject.SetActive( false );
            }

            // Now draw the garage slots
            int itemsToDraw = this.VisibleDependencyCount( );

            int drawItems = 0;
            slotIndex = 0;
            for( int i = 0; i < itemsToDraw; i++ )
            {
                garageSlots[ slotIndex ].gameObject.SetActive( true );
                garageSlots[ slotIndex ].gameObject.transform.localPosition = startPosition;

                int index = currentTopIndex + i;

                var garageSlotDependency    = garageSlotDependencies[ index ];

                garageSlots[ slotIndex ].SetData( garageSlotDependency, GetDisplaySafeRating( garageSlotDependency ), index == (int)currentRobotIndex );

                // Thumbnails are requested only for drawn robots. ThumbnailReady ignores results
                // for robots that have scrolled out of view, and they are requested again when
                // drawn.
                ThumbnailLoader.RequestThumbnail( garageSlotDependency.uniqueSlotId );

                startPosition.x += garageSlotWidthSpriteHelper.width + Margin;

                drawItems += 1;

                slotIndex += 1;
                slotIndex %= garageSlots.Count;
            }

            // Continues from the slot after the last one drawn and hides every unused slot.
            for( int i = itemsToDraw; i < garageSlots.Count; ++i )
            {
                garageSlots[ slotIndex ].gameObject.SetActive( false );

                slotIndex += 1;
                slotIndex %= garageSlots.Count;
            }


            // Add the "Add New Slot" button, if there is room left
            if( drawItems < maxVisibleSlots )
            {
                addNewGarageSlotObject.gameObject.SetActive( true );
                addNewGarageSlotObject.transform.localPosition = startPosition;

                startPosition.x += garageSlotWidthSpriteHelper.width + Margin;

                drawItems += 1;
            }
            else
            {
                addNewGarageSlotObject.gameObject.SetActive( false );
            }

            // extra button
            if( drawItems < maxVisibleSlots )
            {
                buyNewRobotSlotObject.gameObject.SetActive( true );
                buyNewRobotSlotObject.transform.localPosition = startPosition;

                startPosition.x += garageSlotWidthSpriteHelper.width + Margin;

                drawItems += 1;
            }
            else
            {
                buyNewRobotSlotObject.gameObject.SetActive( false );
            }

            // only show right arrow if we need right arrow, and robot options button must take precedence
            if( draw_left )
            {
                Vector3 arrowPosition = startPosition;
                // startPosition is already one step past the last item, so this steps back to it
                // before offsetting right by half a slot plus half an arrow.
                arrowPosition.x -= garageSlotWidthSpriteHelper.width + Margin;
                arrowPosition.x += garageSlotWidthSpriteHelper.width / 2;
                arrowPosition.x += arrowSprite.width / 2;
                arrowPosition.y = rightArrowButton.transform.localPosition.y;
                rightArrowButton.transform.localPosition = arrowPosition;
                // The right arrow stays usable until the last entry, the "Buy New Robot" button,
                // is on screen.
                rightArrowButton.GetComponent<UIButton>().isEnabled = !buyNewRobotSlotObject.gameObject.activeSelf;
                rightArrowButton.gameObject.SetActive( true );
            }
            else
            {
                rightArrowButton.gameObject.SetActive( false );
            }
        }

        /// <summary>
        /// Sets the data of the currently selected garage
        /// </summary>
        /// <param name="index"></param>
        /// <param name="dependency"></param>
        public void SetCurrentGarageData( uint index, GarageSlotDependency dependency )
        {
            // Update the Garage in hand
            this.currentRobotIndex = index;

            uint totalCubes = dependency.numberCubes;

            string robotName = dependency.name;
            string cubesString = totalCubes.ToString();

            currentGarageNameLabel.text = robotName;
            currentNumberCubesLabel.text = cubesString;
            // Bay numbers are shown 1-based.
            bayNumberLabel.text = ( index + 1 ).ToString( StringDecoder.GetString( 28897770 ) );

            dismantleBtn.SetActive( true );

            UIButton[] buttons = robotNameInput.GetComponents<UIButton>();

            // Re-enables every button on the name input for the newly selected robot.
            foreach( UIButton button in buttons )
            {
                button.isEnabled = true;
            }

            SetupSlots();
        }

        /// <summary>
        /// Shows the Buy New Garage Dialog
        /// </summary>
        /// <param name="cost">New garage slot cost</param>
        public void ShowConfirmationDialog( uint cost )
        {
            this.confirmDialog.gameObject.SetActive( true );
            garageSlotCostLabel.text = cost.ToString();
        }

        public void CloseConfirmationDialog()
        {
            this.confirmDialog.gameObject.SetActive( false );
        }



        /// <summary>
        /// Show the not enough Cubits Dialog
        /// </summary>
        public void ShowNotEnoughMoneyDialog()
        {
            this.notEnoughMoneyDialog.gameObject.SetActive( true );
        }

        public void CloseNotEnoughMoneyDialog()
        {
            this.notEnoughMoneyDialog.gameObject.SetActive( false );
        }

        /// <summary>
        /// This is the interface of the event raised when the input loses focus.
        /// </summary>
        public void OnRobotNameChange()
        {
            string robotName = robotNameInput.value;
            robotName = StripRobotNameOfInvalidCharacters( robotName );

            // A name that is empty after stripping is rejected. The input reverts to the stored
            // robot name instead of renaming.
            if( robotName.Length > 0 )
            {
                GetGarageCommands().RenameRobot( robotName );
            }
            else
            {
                robotNameInput.value = RobotNameController.GetRobotName();
            }
            // Deselects the input after either outcome.
            robotNameInput.isSelected = false;
        }

        /// <summary>
        /// Removes invalid characters from the specified robot name 
        /// </summary>
        /// <param name="_robotName"></param>
        /// <returns></returns>
        private string StripRobotNameOfInvalidCharacters(string _robotName)
        {
            // Trimmed first, so a name made only of whitespace becomes empty and is rejected by
            // the caller.
            _robotName = _robotName.Trim();
            _robotName = _robotName.Replace( StringDecoder.GetString( 28868078 ), string.Empty );
            _robotName = _robotName.Replace( StringDecoder.GetString( 28885364 ), string.Empty );
            _robotName = _robotName.Replace( StringDecoder.GetString( 28962598 ), StringDecoder.GetString( 28898426 ) );
            _robotName = _robotName.Replace( StringDecoder.GetString( 28962600 ), StringDecoder.GetString( 28898426 ) );

            return _robotName;
        }

        private string GetDisplaySafeRating( GarageSlotDependency dependency )
        {
            float clampRating = 0.0f;
            if( dependency.hasMegaSeat )
            {
                // Mega-seat robots display a rating within the mega band, and others within
                // 0..regular max. With the defaults, a regular robot rated 450000 shows 300000,
                // and a mega robot rated 100000 also shows 300000.
                clampRating = Mathf.Clamp( dependency.robotRanking, megaTierRatingMin, megaTierRatingMax );
                return PlayerRootLocator.FormatRating( clampRating );
            }
            clampRating = Mathf.Clamp( dependency.robotRanking, 0, regularTierRatingMax );
            return PlayerRootLocator.FormatRating( clampRating );
        }

        #endregion

        #region Button Handlers

        private void handleLeftButtonClick()
        {
            handleLeftButtonClicked();
        }

        private void handleRightButtonClick()
        {
            handleRightButtonClicked();
        }

        #endregion
    }
}
