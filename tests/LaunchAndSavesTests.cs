/*
 * These tests drive whole launches of the example game through the engine and check what players
 * see and what survives a restart. ShellTest adds helpers on top of GameTest: it looks up car and
 * weapon entries in the loaded data assets, loads a scene and runs a few frames, clicks a sequence
 * of paths, and captures console output. LaunchAndSavesTests uses them to check the first and
 * later launches, the loading screens with their tips and ads, and the save files. The save checks
 * always follow the same pattern: change data, restart, launch again, and read the assets back.
 */
using System;
using System.IO;
using Assets.Source.Core;
using Assets.Source.Modules.AssetsHandling;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Car = Assets.Source.Modules.AssetsHandling.CarsDataUpgrades.CAR;
using Weapon = Assets.Source.Modules.AssetsHandling.WeaponsSpecs.WEAPON;

namespace Game.Tests
{
    // shared with MenuShellTests: the data assets as the game loads them, a new run, the log
    public abstract class ShellTest : GameTest
    {
        /// <summary>
        /// Picks the upgrade entry whose car field matches, from the cars asset as currently loaded
        /// in the engine.
        /// </summary>
        protected static CarsDataUpgrades car(Car _car) { return cars().carDataUpgrades.Find(c => c.car == _car); }
        protected static WeaponsSpecs spec(Weapon _w) { return weapons().weaponsSpecs.Find(s => s.weaponType == _w); }

        /// <summary>
        /// Defaults to the menu scene and two frames, which is enough for the menu's buttons to
        /// appear in screen() and be found by click().
        /// </summary>
        protected static void launch(string _scene = "menu", int _frames = 2)
        {
            Engine.LoadScene(_scene);
            frames(_frames);
        }

        /// <summary>
        /// Runs one frame after each click, so the game handles that click before the next path is
        /// looked up.
        /// </summary>
        protected static void clicks(params string[] _paths)
        {
            foreach (string path in _paths)
            {
                click(path);
                frames(1);
            }
        }

        /// <summary>
        /// Redirects Console.Out while the action runs. The finally block restores the old writer
        /// even when an assertion inside the action fails, so later tests still log to the console.
        /// Carriage returns are stripped so expected strings joined with "\n" match on any
        /// platform.
        /// </summary>
        protected static string log(Action _run)
        {
            TextWriter old = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try { _run(); } finally { Console.SetOut(old); }
            return output.ToString().Replace("\r", "");
        }
    }

    // jobs 1 to 3: first and later launches, the loading screens, the saves
    public class LaunchAndSavesTests : ShellTest
    {
        /// <summary>
        /// Returns the sprite name of the Image on the screen's Background child; it throws if that
        /// child or its image is absent.
        /// </summary>
        private static string background(string _screen) { return Engine.Find(_screen + "/Background").GetComponent<Image>().sprite.name; }

        [Fact]
        public void firstLaunchPlaysTheTutorialWithProgressResetThenLaterLaunchesOpenTheMenu()
        {
            // Progress is saved as 4 before the first launch, so the expected 0 shows that the
            // first launch resets progress itself rather than just starting empty.
            levels().setGameProgress(4);
            levels().saveData();
            launch("intro", 260);
            clicks("PauseButton");
            Assert.Contains("TutorialPausePanel/TutorialPauseMenuButton", screen());
            Assert.Equal(0, levels().getGameProgress());
            click("TutorialPauseMenuButton");
            frames(400);
            Assert.Contains("MenuCanvas/LevelsPanel/PlayButton", screen());

            // restart() keeps the files in dataPath, so the second launch differs from the first
            // only by what the first run saved.
            levels().setGameProgress(3);
            levels().saveData();
            restart();
            launch("intro", 260);
            Assert.Contains("MenuCanvas/MainPanel/LevelsButton", screen());
            Assert.Equal(3, levels().getGameProgress());
        }

        [Fact]
        public void loadingScreenShowsTipAndDotsThenAnAdThenTheRace()
        {
            launch("loadingRace", 1);
            // The dump must list the LoadingText line directly followed by a TipText line with
            // non-empty text.
            Assert.Matches("LoadingText: \"Loading\"\\ntext LoadingRaceScreen/TipText: \"[^\"]+\"", screen());
            Assert.Equal("ToyRoomBackground", background("LoadingRaceScreen"));
            frames(80);
            Assert.Matches("LoadingText: \"Loading\\.+\"", screen());
            Assert.DoesNotContain("PauseButton", screen());
            // The ad messages must appear within the next 180 frames, and the race HUD's pause
            // button only after them.
            Assert.Contains("Launching an ad...\nInterstitial ad loaded.", log(() => frames(180)));
            Assert.Contains("PauseButton", screen());
        }

        [Fact]
        public void loadingBackgroundFollowsTheLevelsRoomAndTheTutorialGetsTitleAndNoAd()
        {
            // The menu loading screen's background is chosen from the current level: level 7 is
            // expected to give the kitchen and level 11 the attic.
            levels().setCurrentLevel(7);
            launch("loadingMenu", 0);
            Assert.Equal("KitchenBackground", background("LoadingMenuScreen"));
            levels().setCurrentLevel(11);
            launch("loadingMenu", 0);
            Assert.Equal("AtticBackground", background("LoadingMenuScreen"));

            levels().setCurrentLevel(0);
            launch("intro", 0);
            Assert.Equal("TitleScreen", background("IntroScreen"));
            // Level 0 through the intro must reach the race within 260 frames without logging any
            // ad launch.
            Assert.DoesNotContain("Launching an ad", log(() => frames(260)));
            Assert.Contains("PauseButton", screen());
        }

        [Fact]
        public void coinsAndCarUpgradesSurviveARestart()
        {
            // One armor upgrade from the 100 starting coins at a price of 50 leaves 50. After the
            // restart the bar and price must show level 2 (fill 0.20, price 100).
            launch();
            clicks("GarageButton", "ArmorUpgradeButton", "UpgradeOkButton");
            restart();
            launch();
            clicks("ProfileButton");
            Assert.Contains("ProfileCoinsText: \"50\"", screen());
            click("ProfileBackButton");
            click("GarageButton");
            // The garage needs these frames to open before its bars appear in the dump.
            frames(12);
            Assert.Contains("ArmorBar: fill 0.20", screen());
            Assert.Contains("ArmorPriceText: \"100\"", screen());
        }

        [Fact]
        public void theMenuPlayButtonAndTheRaceHudSaveEverything()
        {
            launch();
            clicks("OptionsButton", "AutoAccelControlsButton", "OptionsBackButton");
            // The name, the flak gun unlock and the progress are changed on the assets only, so
            // they reach the files only if a later click in the menu or the race saves all assets.
            persistent().setPlayername("Ace");
            click("LevelsButton");
            click("PlayButton");
            frames(260);
            spec(Weapon.FLAK_GUN).setIsUnlocked(true);
            levels().setGameProgress(2);
            clicks("PauseButton", "PauseMenuButton");
            restart();
            launch();
            Assert.Equal("Ace", persistent().getPlayerName());
            Assert.Equal(PersistentDataAssets.CONTROLS.AUTO_ACCEL_AND_BUTTONS, persistent().getControlsType());
            Assert.True(spec(Weapon.FLAK_GUN).getIsUnlocked());
            Assert.Equal(2, levels().getGameProgress());
        }

        [Fact]
        public void aBrokenSaveIsRecreatedWithDefaults()
        {
            // All four save files exist but hold unreadable text, so launch cannot load any of
            // them.
            Directory.CreateDirectory(dataPath);
            foreach (string file in new[] { "PersData.dat", "CarsData.dat", "WeaponsData.dat", "LevelsProgress.dat" })
            {
                File.WriteAllText(Path.Combine(dataPath, file), "not a save");
            }
            // what an earlier session may have left in the assets
            car(Car.JEEP).setCarArmorUpgrade(5);
            car(Car.VAN).setIsUnlocked(true);
            spec(Weapon.GATTLING_GUN).setWeaponUpgrade(4);
            spec(Weapon.FLAK_GUN).setIsUnlocked(true);
            levels().setGameProgress(6);
            // Launch must replace both the unreadable files and the changed asset values with the
            // starting data.
            launch();
            assertDefaults();
            // The second launch confirms that the defaults were written back to the files, not
            // just kept in memory.
            restart();
            launch();
            assertDefaults();
        }

        /// <summary>
        /// These are the starting values: 100 coins, the name "Unnamed", button-only controls,
        /// level 1 upgrades, the van and the flak gun locked, and progress 0.
        /// </summary>
        private static void assertDefaults()
        {
            Assert.Equal(100, persistent().getCoinsAmount());
            Assert.Equal("Unnamed", persistent().getPlayerName());
            Assert.Equal(PersistentDataAssets.CONTROLS.BUTTONS_ONLY, persistent().getControlsType());
            Assert.Equal(1, car(Car.JEEP).getCarArmorUpgrade());
            Assert.False(car(Car.VAN).getIsUnlocked());
            Assert.Equal(1, spec(Weapon.GATTLING_GUN).getWeaponUpgrade());
            Assert.False(spec(Weapon.FLAK_GUN).getIsUnlocked());
            Assert.Equal(0, levels().getGameProgress());
        }
    }
}
