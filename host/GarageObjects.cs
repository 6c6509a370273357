// The garage's bays and build mode, as the mothership scene holds them: the bay row with its dialogs under the garage screen, the robot shop screen, and build mode's camera, crosshair, colour copying, cube gun, outline and robot.
using Svelto.SignalChain;
using UnityEngine;

namespace Host
{
    static class GarageObjects
    {
        static T Add<T>(string name, Transform parent) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        // A button that sends its kind up the garage's signal chain.
        static UIButton Signal(string name, Transform parent, Mothership.GarageView view, ButtonType type)
        {
            UIButton button = Add<UIButton>(name, parent);
            EventDelegate.Add(button.onClick, () => new SignalChain(view.transform).Send(type));
            return button;
        }

        static Material Material(string shader)
        {
            var material = new Material(Shader.Find(shader));
            material.SetColor("_Color", Color.white);
            return material;
        }

        public static void Add(Transform root)
        {
            Transform garage = root.Find("Garage");
            Mothership.GarageView view = Add<Mothership.GarageView>("GarageView", garage);
            Transform bays = view.transform;

            Mothership.GarageSlot slot = Add<Mothership.GarageSlot>("GarageSlot", bays);
            slot.nameLabel = Add<UILabel>("Name", slot.transform);
            slot.cubesLabel = Add<UILabel>("Cubes", slot.transform);
            slot.ratingLabel = Add<UILabel>("Rating", slot.transform);
            slot.currentMark = new GameObject("Current");
            slot.currentMark.transform.SetParent(slot.transform, false);
            slot.thumbnail = Add<UITexture>("Thumbnail", slot.transform);
            view.garageSlotObject = slot.gameObject;

            view.addNewGarageSlotObject = new GameObject("AddNewGarageSlot");
            view.addNewGarageSlotObject.transform.SetParent(bays, false);
            view.AddNewGarageSlotBtn = Signal("AddBayButton", view.addNewGarageSlotObject.transform, view, ButtonType.Purchase);
            view.addNewGarageSlotActiveObj = new GameObject("Active");
            view.addNewGarageSlotActiveObj.transform.SetParent(view.addNewGarageSlotObject.transform, false);
            view.addNewGarageSlotLockedObj = new GameObject("Locked");
            view.addNewGarageSlotLockedObj.transform.SetParent(view.addNewGarageSlotObject.transform, false);
            view.addNewGarageSlotLockedLabel = Add<UILabel>("LockedLabel", view.addNewGarageSlotLockedObj.transform);

            view.buyNewRobotSlotObject = new GameObject("BuyNewRobot");
            view.buyNewRobotSlotObject.transform.SetParent(bays, false);
            Signal("ShopButton", view.buyNewRobotSlotObject.transform, view, ButtonType.FromGarageToShop);

            view.leftArrowButton = Add<UIButton>("LeftArrow", bays).gameObject;
            view.rightArrowButton = Add<UIButton>("RightArrow", bays).gameObject;
            view.arrowSprite = view.leftArrowButton.AddComponent<UISprite>();
            view.arrowSprite.width = 40;
            view.garageSlotWidthSpriteHelper = Add<UISprite>("SlotWidth", bays);
            view.garageSlotWidthSpriteHelper.width = 200;
            view._slider = Add<UISlider>("Slider", bays);
            view._slider.gameObject.AddComponent<UISliderMouseWheelScroller>();
            view._slider.foregroundWidget = Add<UISprite>("Foreground", view._slider.transform);
            view._sliderPanel = Add<UISliderPanelMover>("SliderPanel", bays);
            view.dismantleBtn = new GameObject("DismantleButton");
            view.dismantleBtn.transform.SetParent(bays, false);

            view.robotNameInput = Add<UIInputWithFocusEvents>("RobotNameInput", bays);
            view.robotNameInput.gameObject.AddComponent<UIEventListener>();
            view.currentGarageNameLabel = view.robotNameInput.label = Add<UILabel>("Name", view.robotNameInput.transform);
            view.currentNumberCubesLabel = Add<UILabel>("CubeCount", bays);
            view.bayNumberLabel = Add<UILabel>("BayNumber", bays);

            view.confirmDialog = Add<UIPanel>("ConfirmDialog", bays);
            view.garageSlotCostLabel = Add<UILabel>("Cost", view.confirmDialog.transform);
            Signal("ConfirmButton", view.confirmDialog.transform, view, ButtonType.Confirm);
            Signal("CancelButton", view.confirmDialog.transform, view, ButtonType.Cancel);
            view.notEnoughMoneyDialog = Add<UIPanel>("NotEnoughMoneyDialog", bays);
            Signal("CloseButton", view.notEnoughMoneyDialog.transform, view, ButtonType.Cancel);

            PanelScreen shop = Add<PanelScreen>("RobotShop", root);
            shop.screen = GuiScreens.RobotShop;
            shop.style = TopBarStyle.Default;
            shop.shortCutMode = ShortCutMode.AllShortCuts;
            shop.gameObject.SetActive(false);

            Transform buildMode = root.Find("BuildMode");
            Camera camera = Add<Camera>("BuildCamera", buildMode);
            camera.gameObject.tag = "MainCamera";
            camera.gameObject.AddComponent<Mothership.BuildModeCamera>();
            camera.transform.position = new Vector3(2f, 6f, -1f);
            camera.transform.rotation = Quaternion.Euler(70f, 0f, 0f);
            Add<Mothership.CubeRaycaster>("CubeRaycaster", buildMode);
            Add<Mothership.CubeColorSelector>("CubeColorSelector", buildMode);
            Mothership.CubeSelection outline = Add<Mothership.CubeSelection>("Selection", buildMode);
            outline.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Material("Hologram Outline");
            outline.gameObject.SetActive(false);
            Mothership.CubeGunView gun = Add<Mothership.CubeGunView>("CubeGun", buildMode);
            gun.cubeCountLabel = Add<UILabel>("CubesLeft", gun.transform);
            Add<MeshRenderer>("Preview", gun.transform).sharedMaterial = Material("Cube");
            gun.transform.Find("Preview").gameObject.AddComponent<Mothership.CubeColorUpdater>();
            Add<Mothership.MachineEditor>("MachineEditor", buildMode);
        }
    }
}
