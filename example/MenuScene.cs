namespace Example
{
    using Assets.Source.Base;
    using Assets.Source.Core;
    using Assets.Source.Modules.HUD;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    /// <summary>
    /// The menu: main panel, garage, shop, coins, levels, options and profile, one open at a time;
    /// the showroom of menu cars and the camera that glides to the open panel's spot.
    /// </summary>
    public static partial class GameSetup
    {
        private static void buildMenu()
        {
            root("DataManager").AddComponent<DataManager>();
            root("AudioManager").AddComponent<AudioManager>();
            root("PurchaseManager").AddComponent<PurchaseManager>();
            ScenesManager scenes = root("ScenesManager").AddComponent<ScenesManager>();

            CarsSystemMenu showroom = root("CarsShowroom").AddComponent<CarsSystemMenu>();
            showroom.carsSelectionParent = child(showroom.gameObject, "CarsSpot", null, 0, 0, 5).transform;

            GameObject canvas = root("MenuCanvas");
            canvas.AddComponent<Canvas>();
            GUIManager gui = canvas.AddComponent<GUIManager>();
            gui.carsSystemMenu = showroom;

            gui.mainPanel = panel(canvas, "MainPanel");
            button(gui.mainPanel, "LevelsButton", gui.loadLevelsSliderPanel);
            button(gui.mainPanel, "GarageButton", gui.loadGaragePanel);
            button(gui.mainPanel, "ShopButton", gui.loadShopPanel);
            button(gui.mainPanel, "OptionsButton", gui.loadOptionsPanel);
            button(gui.mainPanel, "ProfileButton", gui.loadProfilePanel);

            gui.garagePanel = buildGarage(canvas, gui, showroom);
            gui.shopPanel = buildShop(canvas, gui);
            gui.coinsPanel = panel(canvas, "CoinsPanel");
            shopTile<CoinsPurchaseMenu>(gui.coinsPanel, "CoinsPack1Tile", BasePurchasableItem.PURCHASABLE_ITEM_TYPE.COINS_X);
            shopTile<CoinsPurchaseMenu>(gui.coinsPanel, "CoinsPack2Tile", BasePurchasableItem.PURCHASABLE_ITEM_TYPE.COINS_XX);
            shopTile<CoinsPurchaseMenu>(gui.coinsPanel, "CoinsPack3Tile", BasePurchasableItem.PURCHASABLE_ITEM_TYPE.COINS_XXX);
            button(gui.coinsPanel, "CoinsBackButton", gui.returnFromCoinsPanel);
            gui.levelsSliderPanel = buildLevels(canvas, gui, scenes);
            gui.optionsPanel = buildOptions(canvas, gui);
            gui.profilePanel = buildProfile(canvas, gui);

            // the camera's spot for each panel
            GameObject[] panels = { gui.mainPanel, gui.garagePanel, gui.shopPanel, gui.coinsPanel, gui.levelsSliderPanel, gui.optionsPanel, gui.profilePanel };
            GameObject spots = root("CameraSpots");
            CameraMenuMovement menuCamera = root("MenuCamera").AddComponent<CameraMenuMovement>();
            menuCamera.gameObject.AddComponent<Camera>();
            menuCamera.locations = new Transform[panels.Length];
            for (int i = 0; i < panels.Length; i++)
            {
                menuCamera.locations[i] = child(spots, panels[i].name.Replace("Panel", "Spot"), null, 4 * i, 2, 0).transform;
            }
            menuCamera.triggerObjects = panels;
        }

        //-------------------------------------------------------------------------------------------
        private static GameObject buildGarage(GameObject _canvas, GUIManager _gui, CarsSystemMenu _showroom)
        {
            GameObject garage = panel(_canvas, "GaragePanel");
            button(garage, "NextCarButton", _showroom.incrementCar);
            button(garage, "PreviousCarButton", _showroom.decrementCar);
            CarsQuickShop quickShop = garage.AddComponent<CarsQuickShop>();

            CarUpgradesMenu upgrades = garage.AddComponent<CarUpgradesMenu>();
            upgrades.guiParent = garage.transform;
            upgrades.automaticStatsRefresh = true;
            upgrades.armorBarTargetImage = image(garage, "ArmorBar");
            upgrades.topSpeedBarTargetImage = image(garage, "TopSpeedBar");
            upgrades.accelBarTargetImage = image(garage, "AccelBar");
            upgrades.brakingBarTargetImage = image(garage, "BrakingBar");
            upgrades.armorUpgradeButton = button(garage, "ArmorUpgradeButton");
            upgrades.topSpeedUpgradeButton = button(garage, "TopSpeedUpgradeButton");
            upgrades.accelUpgradeButton = button(garage, "AccelUpgradeButton");
            upgrades.brakingUpgradeButton = button(garage, "BrakingUpgradeButton");
            upgrades.armorPriceText = text(garage, "ArmorPriceText");
            upgrades.topSpeedPriceText = text(garage, "TopSpeedPriceText");
            upgrades.accelPriceText = text(garage, "AccelPriceText");
            upgrades.brakingPriceText = text(garage, "BrakingPriceText");
            upgrades.armorPriceImage = image(garage, "ArmorPriceImage");
            upgrades.topSpeedPriceImage = image(garage, "TopSpeedPriceImage");
            upgrades.accelPriceImage = image(garage, "AccelPriceImage");
            upgrades.brakingPriceImage = image(garage, "BrakingPriceImage");
            // coins per level: a stat at level 3 costs three times these
            upgrades.armorUpgradePriceCoins = 50;
            upgrades.topSpeedUpgradePriceCoins = 80;
            upgrades.accelUpgradePriceCoins = 60;
            upgrades.brakingUpgradePriceCoins = 40;
            // an owned car shows accept, a locked one buy
            upgrades.acceptButton = button(garage, "AcceptCarButton", _gui.loadMainPanel);
            upgrades.buyButton = button(garage, "BuyCarButton", quickShop.initiateCarPurchase);

            button(garage, "GarageBackButton", _gui.loadMainPanel);
            return garage;
        }

        private static GameObject buildShop(GameObject _canvas, GUIManager _gui)
        {
            GameObject shop = panel(_canvas, "ShopPanel");
            shopTile<CarPurchaseMenu>(shop, "VanTile", BasePurchasableItem.PURCHASABLE_ITEM_TYPE.VAN);
            shopTile<CarPurchaseMenu>(shop, "PickupTile", BasePurchasableItem.PURCHASABLE_ITEM_TYPE.PICKUP);
            shopTile<CarPurchaseMenu>(shop, "RacerTile", BasePurchasableItem.PURCHASABLE_ITEM_TYPE.RACER);
            shopTile<CarPurchaseMenu>(shop, "FlakGunTile", BasePurchasableItem.PURCHASABLE_ITEM_TYPE.FLAK_GUN);
            shopTile<CarPurchaseMenu>(shop, "LaserGunTile", BasePurchasableItem.PURCHASABLE_ITEM_TYPE.LASER_GUN);
            shopTile<CarPurchaseMenu>(shop, "RocketLauncherTile", BasePurchasableItem.PURCHASABLE_ITEM_TYPE.ROCKET_LAUNCHER);
            shopTile<CarPurchaseMenu>(shop, "MissileBarrageTile", BasePurchasableItem.PURCHASABLE_ITEM_TYPE.MISSLE_BARRAGE);
            // the coins panel's back button returns to the panel recorded here
            button(shop, "ShopCoinsButton", _gui.updateReturnState, _gui.loadCoinsPanel);
            button(shop, "ShopBackButton", _gui.loadMainPanel);
            return shop;
        }

        /// <summary>
        /// A shop tile: its item's picture and price; a click opens the shop pop-up.
        /// </summary>
        private static void shopTile<T>(GameObject _parent, string _name, BasePurchasableItem.PURCHASABLE_ITEM_TYPE _item) where T : BasePurchasableItem
        {
            GameObject tile = panel(_parent, _name);
            tile.AddComponent<Button>();
            T item = tile.AddComponent<T>();
            item.purchasableItemType = _item;
            item.itemImage = image(tile, _name + "Image");
            item.priceText = text(tile, _name + "Price");
        }

        //-------------------------------------------------------------------------------------------
        private static GameObject buildLevels(GameObject _canvas, GUIManager _gui, ScenesManager _scenes)
        {
            GameObject levels = panel(_canvas, "LevelsPanel");
            LevelPurchaseSystem purchase = levels.AddComponent<LevelPurchaseSystem>();
            LevelsSystemMenu levelsMenu = levels.AddComponent<LevelsSystemMenu>();
            levelsMenu.overlayImage = image(levels, "LevelsOverlay").gameObject;

            levelsMenu.roomButtons = new[]
            {
                area(levels, "ToyRoomArea", AreaItemButton.AREA.TOY_ROOM, null),
                area(levels, "KitchenArea", AreaItemButton.AREA.KITCHEN, purchase.spawnKitchenAreaUnlockPopUp),
                area(levels, "AtticArea", AreaItemButton.AREA.ATTIC, purchase.spawnAtticAreaUnlockPopUp)
            };

            levelsMenu.levelsButtons = new GameObject[12];
            for (int i = 0; i < levelsMenu.levelsButtons.Length; i++)
            {
                int index = i;
                GameObject tile = panel(levels, "Level" + i);
                tile.AddComponent<Button>();
                LevelItemButton level = tile.AddComponent<LevelItemButton>();
                level.levelIndex = i;
                level.lockSprite = lockSprite;
                level.levelImage = image(tile, "Level" + i + "Image", sprite("Level" + i));
                level.levelInfoText = text(tile, "Level" + i + "Info");
                UnityAction unlock = delegate { purchase.spawnToyRoomLevelUnlockPopUp(index); };
                if (i > 6)
                {
                    unlock = delegate { purchase.spawnKitchenLevelUnlockPopUp(index); };
                }
                if (i > 10)
                {
                    unlock = delegate { purchase.spawnAtticLevelUnlockPopUp(index); };
                }
                level.unlockButton = button(tile, "Level" + i + "UnlockButton", unlock);
                levelsMenu.levelsButtons[i] = tile;
            }

            button(levels, "PlayButton", _scenes.loadRace);
            button(levels, "LevelsBackButton", _gui.loadMainPanel);
            return levels;
        }

        /// <summary>
        /// An area of levels: locked by progress, with its unlock button (the toy room needs none).
        /// </summary>
        private static GameObject area(GameObject _parent, string _name, AreaItemButton.AREA _area, UnityAction _unlock)
        {
            GameObject tile = panel(_parent, _name);
            tile.AddComponent<Button>();
            AreaItemButton areaButton = tile.AddComponent<AreaItemButton>();
            areaButton.area = _area;
            areaButton.lockSprite = lockSprite;
            areaButton.areaImage = image(tile, _name + "Image", sprite(_name));
            areaButton.unlockButton = button(tile, _name + "UnlockButton", _unlock);
            areaButton.unlockButton.gameObject.SetActive(_unlock != null);
            return tile;
        }

        //-------------------------------------------------------------------------------------------
        private static GameObject buildOptions(GameObject _canvas, GUIManager _gui)
        {
            GameObject options = panel(_canvas, "OptionsPanel");
            OptionSystemMenu menu = options.AddComponent<OptionSystemMenu>();
            menu.soundVolumeBar = image(options, "VolumeBar");
            button(options, "VolumeUpButton", menu.addVolume);
            button(options, "VolumeDownButton", menu.removeVolume);
            menu.qualitySettingsBuitton = button(options, "QualityButton", menu.showQualityDropDown);
            menu.chosenQualityLevelText = text(options, "QualityText");
            menu.qualityDropDownPanel = panel(options, "QualityDropDown");
            foreach (string quality in QualitySettings.names)
            {
                string name = quality;
                button(menu.qualityDropDownPanel, "Quality" + name + "Button", delegate { menu.setVideoLevel(name); });
            }
            button(options, "ButtonsOnlyControlsButton", menu.setControlsTypeButtonsOnly);
            button(options, "JoystickControlsButton", menu.setControlsTypeJoystickButtons);
            button(options, "AutoAccelControlsButton", menu.setControlsTypeAutoAccelButtons);
            button(options, "OptionsBackButton", _gui.loadMainPanel);
            return options;
        }

        private static GameObject buildProfile(GameObject _canvas, GUIManager _gui)
        {
            GameObject profile = panel(_canvas, "ProfilePanel");
            ProfileWindowController window = profile.AddComponent<ProfileWindowController>();
            window.coinsText = text(profile, "ProfileCoinsText");
            window.progressText = text(profile, "ProfileProgressText");
            window.progressFillImage = image(profile, "ProfileProgressBar");
            window.weaponLockImages = new[] { image(profile, "FlakGunLock", lockSprite), image(profile, "LaserGunLock", lockSprite), image(profile, "RocketLauncherLock", lockSprite), image(profile, "MissileBarrageLock", lockSprite) };
            window.carsLockImages = new[] { image(profile, "VanLock", lockSprite), image(profile, "PickupLock", lockSprite), image(profile, "RacerLock", lockSprite) };
            button(profile, "ProfileBackButton", _gui.loadMainPanel);
            return profile;
        }
    }
}
