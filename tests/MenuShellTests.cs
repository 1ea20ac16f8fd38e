/*
 * These tests exercise the rest of the menu shell through ShellTest's helpers: the options with
 * volume, quality and controls, the profile's coins, progress and lock icons, and the menu camera
 * and turning car. They also cover the menu's music and one-shot sounds, the rate button reached
 * after a race, the purchase pop-up for a weapon upgrade, and the assets' own reset and
 * default-saving helpers. Most tests change state through clicks or asset calls, restart, launch
 * again, and check that the change was saved or reverted.
 */
using Assets.Source.Base;
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Car;
using Assets.Source.Modules.HUD;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Weapon = Assets.Source.Modules.AssetsHandling.WeaponsSpecs.WEAPON;

namespace Game.Tests
{
    // jobs 17 to 20: options, profile, menu camera, cars and sounds, rate link, weapon upgrade, asset helpers
    public class MenuShellTests : ShellTest
    {
        /// <summary>
        /// Measures the world distance between two named objects. A missing name makes Engine.Find
        /// return null, and this then throws.
        /// </summary>
        private static float gap(string _from, string _to) { return Vector3.Distance(Engine.Find(_from).transform.position, Engine.Find(_to).transform.position); }

        [Fact]
        public void optionsSetVolumeQualityAndControls()
        {
            launch();
            // Two ups and two downs end with the bar at 0.90. The same value must come back after
            // the restart, both on the bar and on AudioListener.volume, so the volume is saved and
            // applied at launch.
            clicks("OptionsButton", "VolumeUpButton", "VolumeDownButton", "VolumeDownButton", "VolumeUpButton");
            Assert.Contains("VolumeBar: fill 0.90", screen());
            Assert.Contains("QualityText: \"Good\"", screen());
            // The quality choices are only listed after QualityButton is clicked.
            Assert.DoesNotContain("QualityFastestButton", screen());
            clicks("QualityButton", "QualityFastestButton");
            Assert.Contains("QualityText: \"Fastest\"", screen());
            // Clicking another control while the quality list is open is expected to close it.
            clicks("QualityButton", "JoystickControlsButton");
            Assert.DoesNotContain("QualityFastestButton", screen());
            Assert.Equal(PersistentDataAssets.CONTROLS.JOYSTICK_AND_BUTTONS, persistent().getControlsType());
            restart();
            launch();
            clicks("OptionsButton");
            Assert.Contains("VolumeBar: fill 0.90", screen());
            Assert.Equal(0.9f, AudioListener.volume, 3);
        }

        [Fact]
        public void profileShowsCoinsProgressAndLocks()
        {
            launch();
            // 100 starting coins plus 1150 gives the 1250 shown.
            persistent().addCoins(1150);
            levels().setGameProgress(3);
            // The unlocks go through the weapons and cars assets with the BaseWeapon and CarData
            // enums. The profile then shows a lock object only for items still locked, so the
            // unlocked ones are absent from the scene.
            weapons().unlockWeapon(BaseWeapon.WEAPON.FLAK_GUN);
            cars().unlockCar(CarData.CAR.VAN);
            clicks("ProfileButton");
            Assert.Contains("ProfileCoinsText: \"1250\"", screen());
            Assert.Contains("ProfileProgressBar: fill 0.25", screen());
            Assert.Null(Engine.Find("VanLock"));
            Assert.Null(Engine.Find("FlakGunLock"));
            Assert.NotNull(Engine.Find("PickupLock"));
            Assert.NotNull(Engine.Find("LaserGunLock"));
        }

        [Fact]
        public void menuCameraGlidesToTheOpenPanelAndTheShownCarTurns()
        {
            launch();
            // The camera starts more than one unit away from the garage spot and must be within
            // 0.05 of it after 100 frames, which shows that it moves over several frames.
            Assert.True(gap("MenuCamera", "GarageSpot") > 1);
            clicks("GarageButton");
            frames(100);
            Assert.True(gap("MenuCamera", "GarageSpot") < 0.05f);
            // Two readings ten frames apart must differ, so the shown jeep keeps rotating while
            // the garage is open.
            float heading = Engine.Find("M_Jeep").transform.eulerAngles.y;
            frames(10);
            Assert.NotEqual(heading, Engine.Find("M_Jeep").transform.eulerAngles.y);
        }

        [Fact]
        public void menuPlaysMusicAndClickAndUpgradeSoundsThatGoAway()
        {
            launch();
            AudioSource music = Engine.Find("AudioManager").GetComponent<AudioSource>();
            // The menu music plays on the AudioManager's source and loops.
            Assert.True(music.isPlaying && music.loop);
            Assert.StartsWith("MenuMusic", music.clip.name);
            // Cancel still plays the click sound. Each sound is a spawned clone that must be gone
            // again within 30 frames.
            clicks("GarageButton", "ArmorUpgradeButton", "UpgradeCancelButton");
            Assert.NotNull(Engine.Find("ClickSound(Clone)"));
            clicks("ArmorUpgradeButton", "UpgradeOkButton");
            Assert.NotNull(Engine.Find("PowerUpSound(Clone)"));
            frames(30);
            Assert.Null(Engine.Find("ClickSound(Clone)"));
            Assert.Null(Engine.Find("PowerUpSound(Clone)"));
        }

        [Fact]
        public void rateGameOpensTheStorePage()
        {
            launch("game", 330);
            for (int i = 0; i < 12; i++)
            {
                // Six projectile hits go to each of the two AI cars, and the rate button is then
                // expected to be clickable two frames later.
                Engine.Send(i < 6 ? "aiCar_1" : "aiCar_2", "OnParticleCollision", "Bigallo/Weapons/locater_GG/GattlingGun/Projectile");
            }
            frames(2);
            Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.turbotoysracing", log(() => click("AdRateButton")));
        }

        [Fact]
        public void aWeaponUpgradeBoughtInThePopUpIsSaved()
        {
            launch();
            // The pop-up is created from the global GUI asset and filled in directly rather than
            // opened by a menu button. It asks for a damage upgrade of the Gattling gun for 50
            // coins.
            GameObject window = (GameObject)Object.Instantiate(asset<GlobalGUIAssets>("GlobalGUIAsset").popUpWindow);
            window.GetComponent<PopUpWindowController>().initializePurchasePopUp(PopUpWindowModel.ITEM_TYPE.WEAPON_UPGRADE,
                CarData.CAR.JEEP, PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE, BaseWeapon.WEAPON.GATTLING_GUN,
                PopUpWindowModel.WEAPON_UPGRADE_TYPE.DAMAGE_UPGRADE, PopUpWindowModel.PURCHASE_TYPE.COINS, 50, "Upgrade?");
            clicks("UpgradeOkButton");
            restart();
            launch();
            // After the restart the upgrade is at level 2 and 100 - 50 = 50 coins remain, so
            // confirming in the pop-up both charged and saved.
            Assert.Equal(2, spec(Weapon.GATTLING_GUN).getWeaponUpgrade());
            Assert.Equal(50, persistent().getCoinsAmount());
        }

        [Fact]
        public void theAssetsResetAndDefaultHelpersRestoreTheStartingState()
        {
            // Coins, name, level, jeep armor, Gattling gun and missile barrage are all moved away
            // from their starting values before the reset helpers run.
            launch();
            persistent().addCoins(500);
            persistent().setPlayername("Ace");
            levels().unlockLevel(5);
            upgradeJeepArmorAndGun();
            weapons().unlockWeapon(BaseWeapon.WEAPON.MISSLE_BARRAGE);

            // These four calls reset the assets held in memory, which assertStartingUpgrades
            // checks at once.
            persistent().resetPersistentDataManually();
            levels().resetGameProgress();
            cars().storeStartingUpgradesInAsset();
            weapons().storeStartinWeaponUpgradesInAsset();
            assertStartingUpgrades();
            upgradeJeepArmorAndGun(); // saved: the files hold level 2 again
            // These calls write the starting upgrades to the files over the level 2 that the
            // purchase events just saved, so after the restart the files must again give level 1.
            cars().saveToFileDefaultUpgrades();
            weapons().saveToFIleDefaultWeaponsUpgrades();

            restart();
            launch();
            Assert.Equal(100, persistent().getCoinsAmount());
            Assert.Equal("Unnamed", persistent().getPlayerName());
            Assert.Equal(0, levels().getGameProgress());
            assertStartingUpgrades();
        }

        private static void upgradeJeepArmorAndGun()
        {
            // Raises the purchase events directly, without the garage or a pop-up.
            EventManager.onPurchasedAction(CarData.CAR.JEEP, PurchaseCarUpgradeButton.CAR_STATS_TYPE.ARMOR_UPGRADE);
            EventManager.onPurchasedWeaponUpgradeAction(BaseWeapon.WEAPON.GATTLING_GUN);
        }

        private static void assertStartingUpgrades()
        {
            Assert.Equal(1, car(CarsDataUpgrades.CAR.JEEP).getCarArmorUpgrade());
            Assert.Equal(1, spec(Weapon.GATTLING_GUN).getWeaponUpgrade());
            Assert.False(spec(Weapon.MISSLE_BARRAGE).getIsUnlocked());
        }
    }
}
