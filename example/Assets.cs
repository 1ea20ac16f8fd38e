namespace Example
{
    using System.Collections.Generic;
    using Assets.Source.Base;
    using Assets.Source.Core;
    using Assets.Source.Inputs;
    using Assets.Source.Modules.Aiming;
    using Assets.Source.Modules.AssetsHandling;
    using Assets.Source.Modules.Car;
    using Assets.Source.Modules.HUD;
    using Assets.Source.Modules.Levels;
    using Assets.Source.Modules.Player;
    using Assets.Source.Modules.RacingSystem;
    using Assets.Source.Modules.Spawning;
    using Assets.Source.Modules.Weapons;
    using Assets.Source.Modules.Weapons.CaltropDeploySystem;
    using Assets.Source.Modules.Weapons.FlakGunSystem;
    using Assets.Source.Modules.Weapons.GattlingGunSystem;
    using Assets.Source.Modules.Weapons.LaserGunSystem;
    using Assets.Source.Modules.Weapons.MineDeploySystem;
    using Assets.Source.Modules.Weapons.MissileBarrageSystem;
    using Assets.Source.Modules.Weapons.OilBarrelSystem;
    using Assets.Source.Modules.Weapons.RocketLauncherSystem;
    using UnityEngine;
    using UnityEngine.StandIn;

    /// <summary>
    /// The data assets (DataObjects/...) with their prefabs and blank art.
    /// </summary>
    public static partial class GameSetup
    {
        // the scenes' share of the art and prefabs
        private static Sprite[] loadingBackgrounds;
        private static Sprite titleScreen, lockSprite;
        private static GameObject[] aiCars;

        private static void createAssets()
        {
            loadingBackgrounds = new[] { sprite("ToyRoomBackground"), sprite("KitchenBackground"), sprite("AtticBackground") };
            titleScreen = sprite("TitleScreen");
            lockSprite = sprite("Lock");

            GameObject explosion = prefab("Explosion");
            explosion.AddComponent<ParticleSystem>();

            AudioDataAsset audioData = createAudioData();
            WeaponsAssets weaponsData = createWeaponsData(explosion);
            CarsDataAssets carsData = createCarsData(explosion);
            aiCars = new[] { car("AiCarA", "Opponent", explosion), car("AiCarB", "Opponent", explosion) };

            PersistentDataAssets persistentData = ScriptableObject.CreateInstance<PersistentDataAssets>();
            persistentData.playerCurrentCar = carsData.jeep;
            persistentData.currentOffensiveWeapon = weaponsData.gattlingGun;
            persistentData.currentDefensiveWeapon = weaponsData.oilBarrel;

            InputAssets inputData = ScriptableObject.CreateInstance<InputAssets>();
            inputData.buttonsOnlyControls = controls("ButtonsOnlyControls", true);
            inputData.joystickAndButtonsControls = controls("JoystickAndButtonsControls", false);
            inputData.autoAccelAndButtonsControls = controls("AutoAccelAndButtonsControls", false);

            // The coins PopUpShopButton takes for each item; the level and area prices' defaults
            // already match it.
            PurchaseDataAsset purchaseData = ScriptableObject.CreateInstance<PurchaseDataAsset>();
            purchaseData.vanPrice = 7500;
            purchaseData.pickupPrice = 20000;
            purchaseData.racerPrice = 35000;
            purchaseData.flakGunPrice = 7500;
            purchaseData.laserGunPrice = 5000;
            purchaseData.rocketLauncherPrice = 10000;
            purchaseData.missileBarragePrice = 2500;

            Engine.RegisterAsset("DataObjects/PersistentData", persistentData);
            Engine.RegisterAsset("DataObjects/CarsDataAsset", carsData);
            Engine.RegisterAsset("DataObjects/WeaponsAssetsData", weaponsData);
            Engine.RegisterAsset("DataObjects/LevelsDataAsset", createLevelsData());
            Engine.RegisterAsset("DataObjects/InputAssetsData", inputData);
            Engine.RegisterAsset("DataObjects/GlobalGUIAsset", createGuiData());
            Engine.RegisterAsset("DataObjects/PurchaseDataAsset", purchaseData);
            Engine.RegisterAsset("DataObjects/AudioDataAsset", audioData);
        }

        //-------------------------------------------------------------------------------------------
        private static AudioDataAsset createAudioData()
        {
            AudioDataAsset audioData = ScriptableObject.CreateInstance<AudioDataAsset>();
            audioData.menuMusicClip = new[] { clip("MenuMusic1"), clip("MenuMusic2") };
            blankArt(audioData);
            audioData.menuButtonClickObject = sound("ClickSound", audioData.menuButtonClick);
            audioData.menuPowerUpObject = sound("PowerUpSound", clip("powerUpClip"));
            audioData.raceExplosionObject = sound("ExplosionSound", audioData.explosionClip);
            audioData.raceCountDownObject = sound("CountDownSound", audioData.countDownClip);
            return audioData;
        }

        private static GameObject sound(string _name, AudioClip _clip)
        {
            GameObject go = prefab(_name);
            go.AddComponent<AudioSource>().clip = _clip;
            return go;
        }

        //-------------------------------------------------------------------------------------------
        private static WeaponsAssets createWeaponsData(GameObject _explosion)
        {
            GameObject rocket = prefab("Rocket");
            rocket.AddComponent<Rigidbody>();
            rocket.AddComponent<SphereCollider>();
            GameObject oilSpot = prefab("OilSpot", "OilSpot");
            oilSpot.AddComponent<BoxCollider>();
            GameObject caltrop = prefab("Caltrop", "Caltrop");
            caltrop.AddComponent<BoxCollider>();
            GameObject mine = prefab("Mine", "Mine");
            mine.AddComponent<BoxCollider>();

            WeaponsAssets weaponsData = ScriptableObject.CreateInstance<WeaponsAssets>();
            weaponsData.gattlingGun = weapon<GattlingGun>("GattlingGun", BaseWeapon.WEAPON.GATTLING_GUN, true, new GunData { shotDelayMax = 5 });
            weaponsData.flakGun = weapon<FlakGun>("FlakGun", BaseWeapon.WEAPON.FLAK_GUN, false, new GunData { shotDelayMax = 20 });
            weaponsData.laserGun = weapon<LaserGun>("LaserGun", BaseWeapon.WEAPON.LASER_GUN, false, new GunData { shotDelayMax = 10 });
            weaponsData.rocketLauncher = weapon<RocketLauncher>("RocketLauncher", BaseWeapon.WEAPON.ROCKET_LAUNCHER, false, new RocketLauncherData { rocket = rocket, hitExplosion = _explosion });
            weaponsData.caltropDeploy = weapon<CaltropDeploy>("CaltropDeploy", BaseWeapon.WEAPON.CALTROP_DEPLOY, false, new DeployData { item = caltrop, shotDelayMax = 30, baseDamage = 5, duration = 1.0f });
            weaponsData.mineDeploy = weapon<MineDeploy>("MineDeploy", BaseWeapon.WEAPON.MINE_DEPLOY, true, new DeployData { item = mine, shotDelayMax = 60, baseDamage = 20, duration = 2.0f });
            weaponsData.missleBarrage = weapon<MissileBarrage>("MissileBarrage", BaseWeapon.WEAPON.MISSLE_BARRAGE, false, new MissileBarrageData { rocket = rocket, hitExplosion = _explosion });
            weaponsData.oilBarrel = weapon<OilBarrel>("OilBarrel", BaseWeapon.WEAPON.OIL_BARREL, true, new OilBarrelData { oilSpot = oilSpot });
            weaponsData.currenOffensiveWeapon = weaponsData.gattlingGun;
            weaponsData.currentDefensiveWeapon = weaponsData.oilBarrel;

            // ordered as getAllWeapons (storeStartinWeaponUpgradesInAsset pairs them by index), then
            // the two weapons it leaves out
            weaponsData.weaponsSpecs = new List<WeaponsSpecs>();
            foreach (BaseWeapon w in new[] { weaponsData.gattlingGun, weaponsData.flakGun, weaponsData.laserGun, weaponsData.rocketLauncher, weaponsData.mineDeploy, weaponsData.missleBarrage, weaponsData.caltropDeploy, weaponsData.oilBarrel })
            {
                weaponsData.weaponsSpecs.Add(new WeaponsSpecs { weaponType = (WeaponsSpecs.WEAPON)(int)w.weaponType, isAvailable = w.getIsUnlocked(), upgrade = 1, ammo = 50 });
            }
            return weaponsData;
        }

        /// <summary>
        /// A weapon with its model: offensive ones shoot from their spawn point in front, defensive
        /// ones drop or launch from theirs behind. Its default unlock state seeds a fresh save.
        /// </summary>
        private static T weapon<T>(string _name, BaseWeapon.WEAPON _type, bool _unlocked, object _model) where T : BaseWeapon
        {
            bool offensive = _type <= BaseWeapon.WEAPON.ROCKET_LAUNCHER;
            GameObject go = prefab(_name, offensive ? "WeaponOffensive" : "WeaponDefensive");
            T w = go.AddComponent<T>();
            w.weaponType = _type;
            w.bulletSpawnPoint = child(go, "SpawnPoint", null, 0, 0, offensive ? 1 : -1).transform;
            w.projectile = add<ParticleSystem>(go, "Projectile");
            serialized(w, "isUnlocked", _unlocked);
            serialized(w, "model", _model);
            return w;
        }

        //-------------------------------------------------------------------------------------------
        private static CarsDataAssets createCarsData(GameObject _explosion)
        {
            CarsDataAssets carsData = ScriptableObject.CreateInstance<CarsDataAssets>();
            carsData.jeep = playerCar("Jeep", CarData.CAR.JEEP, true, _explosion);
            carsData.van = playerCar("Van", CarData.CAR.VAN, false, _explosion);
            carsData.pickUp = playerCar("Pickup", CarData.CAR.PICKUP, false, _explosion);
            carsData.racer = playerCar("Racer", CarData.CAR.RACER, false, _explosion);
            // the menu models' names are the cars' with "M_" before, as CarsSystemMenu trims them
            carsData.jeepMenu = prefab("M_Jeep");
            carsData.vanMenu = prefab("M_Van");
            carsData.pickUpMenu = prefab("M_Pickup");
            carsData.racerMenu = prefab("M_Racer");
            carsData.playerCurrentCar = carsData.jeep.GetComponent<CarController>();

            // ordered as getAllCars: jeep, van, pickup, racer
            carsData.carDataUpgrades = new List<CarsDataUpgrades>();
            carsData.carDataUpgrades.Add(new CarsDataUpgrades { car = CarsDataUpgrades.CAR.JEEP });
            carsData.carDataUpgrades.Add(new CarsDataUpgrades { car = CarsDataUpgrades.CAR.VAN });
            carsData.carDataUpgrades.Add(new CarsDataUpgrades { car = CarsDataUpgrades.CAR.PICKUP });
            carsData.carDataUpgrades.Add(new CarsDataUpgrades { car = CarsDataUpgrades.CAR.RACER });
            carsData.storeStartingUpgradesInAsset();
            return carsData;
        }

        private static GameObject playerCar(string _name, CarData.CAR _type, bool _unlocked, GameObject _explosion)
        {
            GameObject go = car(_name, "Player", _explosion);
            go.AddComponent<CarController>().carData = new CarData
            {
                car = _type,
                isUnlocked = _unlocked,
                defaultArmorUpgrade = 1,
                defaultTopSpeedUpgrade = 1,
                defaultAccelUpgrade = 1,
                defaultBrakingUpgrade = 1
            };
            go.AddComponent<CarCameraSwitcher>();
            go.AddComponent<PlayerController>();
            add<CarRearCamera>(go, "RearCamera");
            return go;
        }

        /// <summary>
        /// What every car has: armor, a race tracker, a body (tagged "AI" on AI cars, for the
        /// acceleration zones), a target for the AI's aim, and a weapon system with a locator per
        /// weapon. The player's car is tagged "Player"; AI cars, tagged "Opponent", drive along the
        /// track and fire at the cars in their aiming and defending ranges.
        /// </summary>
        private static GameObject car(string _name, string _tag, GameObject _explosion)
        {
            GameObject go = prefab(_name, _tag);
            go.AddComponent<Rigidbody>().useGravity = false;
            go.AddComponent<BoxCollider>();
            go.AddComponent<Statistics>().explosionPrefab = _explosion;
            go.AddComponent<RacingTracker>();
            child(go, "Body", _tag == "Player" ? null : "AI").AddComponent<BoxCollider>();
            child(go, "Target", "Target").AddComponent<BoxCollider>();

            GameObject weapons = child(go, "Weapons", null, 0, 0.5f, 0);
            serialized(weapons.AddComponent<WeaponSystemController>(), "model", new WeaponSystemData());
            foreach (string code in new[] { "GG", "FG", "LG", "RL" })
            {
                child(weapons, "locater_" + code, "LocaterOffensive", 0, 0, 1);
            }
            foreach (string code in new[] { "CD", "MD", "MB", "OB" })
            {
                child(weapons, "locater_" + code, "LocaterDefensive", 0, 0, -1);
            }

            if (_tag != "Player")
            {
                go.AddComponent<CarAiController>();
                add<AimingSystem>(go, "Aiming").aiData = new AimingSystemData { carsInRange = new List<Collider>(), pickupsInRange = new List<Collider>() };
                add<DefendingSystem>(go, "Defending").defData = new DefendingSystemData { carsInRange = new List<Collider>(), pickupsInRange = new List<Collider>() };
            }
            return go;
        }

        //-------------------------------------------------------------------------------------------
        /// <summary>
        /// An on-screen layout: pause and respawn buttons, and for the buttons-only layout the
        /// left and right steering buttons.
        /// </summary>
        private static InputControlObject controls(string _name, bool _steeringButtons)
        {
            GameObject go = prefab(_name);
            go.AddComponent<RectTransform>();
            InputControlObject layout = go.AddComponent<InputControlObject>();
            button(go, "PauseButton", layout.requestPauseGame);
            button(go, "RespawnButton", layout.requestCarRespawn);
            if (_steeringButtons)
            {
                layout.left = button(go, "LeftButton").gameObject.AddComponent<UIButton>();
                layout.right = button(go, "RightButton").gameObject.AddComponent<UIButton>();
            }
            return layout;
        }

        //-------------------------------------------------------------------------------------------
        /// <summary>
        /// Twelve levels: 0 to 6 in the toy room, 7 to 10 in the kitchen, 11 in the attic (the
        /// thresholds of AreaItemButton, LevelsDataAsset.unlockArea and the loading backgrounds),
        /// the routes in turn, more laps and racers further on.
        /// </summary>
        private static LevelsDataAsset createLevelsData()
        {
            LevelsDataAsset levelsData = ScriptableObject.CreateInstance<LevelsDataAsset>();
            levelsData.levelsResources = new LevelsResources
            {
                rooms = new[] { prefab("ToyRoom"), prefab("Kitchen"), prefab("Attic") },
                paths = new WaypointPath[3],
                spawns = new SpawnContianer[3],
                miniMaps = new GameObject[3],
                trackBorders = new GameObject[3]
            };
            string[] routes = { "Short", "Mid", "Long" };
            for (int r = 0; r < 3; r++)
            {
                float size = 20 + 10 * r;
                WaypointPath path = prefab(routes[r] + "Path").AddComponent<WaypointPath>();
                // a loop that starts on the line at the origin, heading +z, and turns left
                float[,] points = { { 0, 0 }, { 0, size }, { -size, size }, { -size, -size }, { 0, -size } };
                for (int i = 0; i < points.GetLength(0); i++)
                {
                    child(path.gameObject, "Waypoint" + i, null, points[i, 0], 0, points[i, 1]);
                }
                levelsData.levelsResources.paths[r] = path;

                // the grid behind the line, two abreast
                SpawnContianer spawns = prefab(routes[r] + "Spawns").AddComponent<SpawnContianer>();
                for (int i = 0; i < 6; i++)
                {
                    spawns.spawnPoints.Add(child(spawns.gameObject, "SpawnPoint" + (i + 1), null, i % 2 == 0 ? 1.5f : -1.5f, 0, -3 - 3 * i).transform);
                }
                levelsData.levelsResources.spawns[r] = spawns;

                levelsData.levelsResources.miniMaps[r] = prefab(routes[r] + "MiniMap");
                // the borders hold an acceleration zone on the back straight
                GameObject borders = prefab(routes[r] + "Borders");
                GameObject zone = child(borders, "AccelZone", null, -size, 0, 0);
                zone.AddComponent<BoxCollider>().isTrigger = true;
                CarAccelZone accel = zone.AddComponent<CarAccelZone>();
                accel.accelPower = 10;
                accel.maxCarSpeed = 25;
                levelsData.levelsResources.trackBorders[r] = borders;
            }

            for (int i = 0; i < 12; i++)
            {
                int racers = 3 + i / 4;
                levelsData.levels.Add(new Level
                {
                    area = i <= 6 ? AreaItemButton.AREA.TOY_ROOM : i <= 10 ? AreaItemButton.AREA.KITCHEN : AreaItemButton.AREA.ATTIC,
                    route = (Level.ROUTE)(i % 3),
                    lapsCount = 1 + i / 4,
                    racersCount = (uint)racers,
                    playerStartRank = (uint)(1 + i % racers),
                    aiMaxArmor = 60 + 10 * i
                });
            }
            levelsData.updateLevelsData();
            return levelsData;
        }

        //-------------------------------------------------------------------------------------------
        private static GlobalGUIAssets createGuiData()
        {
            GlobalGUIAssets guiData = ScriptableObject.CreateInstance<GlobalGUIAssets>();
            blankArt(guiData);

            // the stat upgrade pop-up
            GameObject window = prefab("UpgradePopUp");
            window.AddComponent<RectTransform>();
            window.AddComponent<Canvas>();
            PopUpWindowController controller = window.AddComponent<PopUpWindowController>();
            controller.messageText = text(window, "UpgradeMessageText");
            controller.valueText = text(window, "UpgradeValueText");
            controller.okButton = button(window, "UpgradeOkButton");
            controller.cancelButton = button(window, "UpgradeCancelButton");
            controller.buyCoinsButton = button(window, "UpgradeBuyCoinsButton");
            controller.buyCoinsButton.gameObject.SetActive(false);
            guiData.popUpWindow = window;

            // the shop pop-up
            GameObject shopWindow = prefab("ShopPopUp");
            shopWindow.AddComponent<RectTransform>();
            shopWindow.AddComponent<Canvas>();
            PopUpWindow shop = shopWindow.AddComponent<PopUpWindow>();
            shop.messageText = text(shopWindow, "ShopMessageText");
            shop.valueText = text(shopWindow, "ShopValueText");
            shop.okButton = button(shopWindow, "ShopOkButton");
            shop.cancelButton = button(shopWindow, "ShopCancelButton");
            shop.buyCoinsButton = button(shopWindow, "ShopBuyCoinsButton");
            shop.buyCoinsButton.gameObject.SetActive(false);
            guiData.popUpWindowShop = shopWindow;
            return guiData;
        }
    }
}
