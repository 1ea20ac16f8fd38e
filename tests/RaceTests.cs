using Assets.Source.Modules.AssetsHandling;
using Assets.Source.Modules.Car;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The race on level 0 (short route, 20 units, 1 lap, 3 racers, the player first on the grid)
    /// unless a test picks another level.
    /// </summary>
    public class RaceTests : GameTest
    {
        /// <summary>
        /// Passed as the third argument of OnParticleCollision messages, so an AI car takes a hit
        /// from this projectile path as if the player's gun had fired.
        /// </summary>
        private const string GUN = "Bigallo/Weapons/locater_GG/GattlingGun/Projectile";

        /// <summary>
        /// Only shown tolerates a path that finds nothing; pos, heading and text use the found
        /// object directly and would throw on a missing one.
        /// </summary>
        private static Vector3 pos(string _path) { return Engine.Find(_path).transform.position; }
        private static float heading(string _path) { return Engine.Find(_path).transform.eulerAngles.y; }
        private static bool shown(string _path) { GameObject go = Engine.Find(_path); return go != null && go.activeInHierarchy; }
        private static string text(string _path) { return Engine.Find(_path).GetComponent<Text>().text; }
        /// <summary>
        /// Passes when the two points are less than 0.05 units apart in all three axes; the failure
        /// message carries the actual point.
        /// </summary>
        private static void near(Vector3 _expected, Vector3 _actual) { Assert.True(Vector3.Distance(_expected, _actual) < 0.05f, "was " + _actual); }

        /// <summary>
        /// The press must find the button or the test fails, then the frames run with it held; the
        /// release is not checked.
        /// </summary>
        private static void hold(string _button, int _frames) { Assert.True(Engine.PointerDown(_button)); frames(_frames); Engine.PointerUp(_button); }

        // one lap of level 0 on the touch buttons, the play of the example jobs: throttle, four left turns
        private static void driveLap(int _wait, int _straight)
        {
            // Throttle starts only after _wait frames, so _straight counts frames with the
            // throttle held and includes any countdown still running. With _wait 0 and the
            // countdown ending near frame 300, 327 leaves about 27 driving frames, which matches
            // 26 after a 600-frame wait.
            frames(_wait);
            Engine.SetKey(KeyCode.UpArrow, true);
            frames(_straight);
            hold("LeftButton", 71); frames(10);
            hold("LeftButton", 38); frames(20);
            hold("LeftButton", 44); frames(10);
            hold("LeftButton", 38); frames(60);
        }

        // a lap past every waypoint of a route of the given size, a frame at each point
        private static void teleportLap(string _car, float _s)
        {
            // x,z pairs for s = 20 trace (0,5), (-5,22), (-21,15), (-15,-21), (2,-15), (0,1): past
            // each corner of the square route and back over the start line.
            float[] xz = { 0, 5, -5, _s + 2, -_s - 1, _s - 5, -_s + 5, -_s - 1, 2, -_s + 5, 0, 1 };
            for (int i = 0; i < xz.Length; i += 2)
            {
                Engine.Find(_car).transform.position = new Vector3(xz[i], 0, xz[i + 1]);
                frames(1);
            }
            // One more frame after the last jump, so the game reacts to the final position before
            // the caller asserts.
            frames(1);
        }

        private static int coins() { return persistent().getCoinsAmount(); }

        // the coins saved, read back after a restart as the game loads them
        private int savedCoins()
        {
            restart();
            PersistentDataAssets data = persistent();
            // Loads the stored data into the asset after the restart, so the count comes from what
            // was saved.
            data.initData();
            return data.getCoinsAmount();
        }

        [Fact]
        public void raceStartsOnTheGridWithWelcomeFadeCountdownThenControl()
        {
            Engine.LoadScene("game");
            // Throttle is held from the first frame, so any movement before the countdown ends
            // would fail the grid and timing checks.
            Engine.SetKey(KeyCode.UpArrow, true);
            frames(1);
            Assert.True(shown("WelcomeText"));
            // Grid slots alternate x between 1.5 and -1.5 and step back 3 units in z. Level 0 has
            // three racers, so no fourth car is shown.
            near(new Vector3(1.5f, 0, -3), pos("Bigallo"));
            near(new Vector3(-1.5f, 0, -6), pos("aiCar_1"));
            near(new Vector3(1.5f, 0, -9), pos("aiCar_2"));
            Assert.False(shown("aiCar_3"));
            Assert.True(pos("PlayerCamera").z < -3f);

            string counted = "";
            int ticks = 0, moved = 0;
            bool sound = false, faded = false;
            // Runs until the first frame the player moves more than 0.01 units forward, giving up
            // at frame 400.
            for (int f = 2; f < 400 && moved == 0; f++)
            {
                frames(1);
                // A digit is appended only when it is not already the tail, so "321" means 3, 2
                // and 1 each appeared, in that order.
                if (shown("CountdownText") && !counted.EndsWith(text("CountdownText"))) counted += text("CountdownText");
                // Counts rising edges, so a sound object that stays active over several frames
                // counts once.
                if (shown("CountDownSound(Clone)") && !sound) ticks++;
                sound = shown("CountDownSound(Clone)");
                float alpha = Engine.Find("HUD/FadePanel").GetComponent<Image>().color.a;
                // The fade must be caught halfway, with alpha strictly between 0.1 and 0.9, after
                // the welcome text hides and before any digit.
                faded |= !shown("WelcomeText") && alpha > 0.1f && alpha < 0.9f && counted == "";
                if (pos("Bigallo").z > -2.99f) moved = f;
            }
            Assert.True(faded);
            Assert.Equal("321", counted);
            Assert.Equal(3, ticks);
            Assert.InRange(moved, 290, 320);
            Assert.False(shown("CountdownText"));

            frames(50);
            // After 50 more frames of throttle alone, the car is still on its grid lane and the
            // camera trails it by 1 to 4 units.
            Assert.Equal(1.5f, pos("Bigallo").x, 2);
            Assert.InRange(pos("Bigallo").z - pos("PlayerCamera").z, 1f, 4f);
        }

        [Fact]
        public void touchButtonsSteerInTheButtonsOnlyLayout()
        {
            Engine.LoadScene("game");
            Engine.SetKey(KeyCode.UpArrow, true);
            Engine.SetKey(KeyCode.LeftArrow, true);
            frames(327);
            // the touch buttons take the steering over from the keys
            Assert.Equal(1.5f, pos("Bigallo").x, 2);
            Assert.True(pos("Bigallo").z > -2f);
            Engine.SetKey(KeyCode.LeftArrow, false);

            // 71 frames of LeftButton turn a car heading 0 to about 270; 40 frames of RightButton
            // then bring it back toward 360.
            hold("LeftButton", 71);
            Assert.InRange(heading("Bigallo"), 260f, 285f);
            hold("RightButton", 40);
            Assert.InRange(heading("Bigallo"), 295f, 359f);
        }

        [Fact]
        public void arrowsSteerInTheJoystickLayoutChosenInTheOptions()
        {
            // The layout is chosen in Options before starting from Levels, so the race scene loads
            // with the joystick controls.
            Engine.LoadScene("menu");
            frames(2);
            click("OptionsButton");
            click("JoystickControlsButton");
            click("OptionsBackButton");
            click("LevelsButton");
            click("PlayButton");
            frames(260);
            // screen() lists the visible controls, so this shows the joystick layout is active and
            // the touch-button one is not.
            Assert.Contains("JoystickAndButtonsControls(Clone)/PauseButton", screen());
            Assert.DoesNotContain("LeftButton", screen());

            Engine.SetKey(KeyCode.UpArrow, true);
            frames(360);
            Engine.SetKey(KeyCode.LeftArrow, true);
            frames(38);
            Assert.InRange(heading("Bigallo"), 270f, 300f);
        }

        [Fact]
        public void keyboardDrivesAndFiresWithTheDebugInput()
        {
            // Set on the input asset before the scene loads, so the race starts in debug input
            // mode.
            asset<InputAssets>("InputAssetsData").isDebugging = true;
            Engine.LoadScene("game");
            Engine.SetKey(KeyCode.UpArrow, true);
            Engine.SetKey(KeyCode.LeftArrow, true);
            Engine.SetKey(KeyCode.Mouse0, true);
            frames(340);
            // the keys steer, and the mouse fires, whatever layout is on screen
            Assert.InRange(heading("Bigallo"), 180f, 355f);
            // The ammo text has moved off 50, so holding Mouse0 fired at least once.
            Assert.NotEqual("50", text("OffensiveAmmoText"));
        }

        [Fact]
        public void aiCarsFollowTheTrackLapAfterLap()
        {
            // Level 0's route: waypoints 0 to 4 at (0,0), (0,20), (-20,20), (-20,-20), (0,-20).
            float[] wx = { 0, 0, -20, -20, 0 }, wz = { 0, 20, 20, -20, -20 };
            Engine.LoadScene("game");
            frames(302);
            int next = 1;
            for (int f = 0; f < 900; f++)
            {
                frames(1);
                // next only moves on when the car comes within 4 units of the waypoint it is due
                // at, so reaching one out of order counts nothing; next % 5 wraps to waypoint 0.
                if (Vector3.Distance(pos("aiCar_1"), new Vector3(wx[next % 5], 0, wz[next % 5])) < 4f) next++;
            }
            // 1, 2, 3, 4, 0 twice, in order
            Assert.True(next > 10, "passed " + (next - 1) + " waypoints");
        }

        [Fact]
        public void accelerationZoneSpeedsAnAiCarUpUntilItLeaves()
        {
            Engine.LoadScene("game");
            frames(450);
            Vector3 p = pos("aiCar_1");
            frames(1);
            // The distance covered in one frame at the car's usual top speed, the baseline for
            // both later checks.
            float before = Vector3.Distance(p, pos("aiCar_1"));
            for (int i = 0; i < 10; i++)
            {
                Assert.True(Engine.Send("AccelZone", "OnTriggerStay", "aiCar_1/Body"));
                frames(1);
            }
            p = pos("aiCar_1");
            frames(1);
            // pushed, over the cap it had
            Assert.True(Vector3.Distance(p, pos("aiCar_1")) > before * 1.15f);

            Assert.True(Engine.Send("AccelZone", "OnTriggerExit", "aiCar_1/Body"));
            frames(100);
            p = pos("aiCar_1");
            frames(1);
            // 100 frames after the exit, the per-frame distance is back to the baseline within two
            // decimals.
            Assert.Equal(before, Vector3.Distance(p, pos("aiCar_1")), 2);

            // two cars with their own caps pass the zone together and each leaves with its own
            CarAiController second = Engine.Find("aiCar_2").GetComponent<CarAiController>();
            second.setMaxSpeed(12);
            // Both cars get Stay and then both get Exit, interleaved, so one car's saved cap could
            // be overwritten by the other's. aiCar_1 must come back at 18 and aiCar_2 at 12.
            foreach (string message in new[] { "OnTriggerStay", "OnTriggerExit" })
            {
                Engine.Send("AccelZone", message, "aiCar_1/Body");
                Engine.Send("AccelZone", message, "aiCar_2/Body");
            }
            Assert.Equal(18, Engine.Find("aiCar_1").GetComponent<CarAiController>().getMaxSpeed());
            Assert.Equal(12, second.getMaxSpeed());
        }

        [Fact]
        public void hudRanksByLapsThenWaypointThenDistance()
        {
            // level 4: mid route (30 units), 2 laps, 4 racers, the player first on the grid
            levels().setCurrentLevel(4);
            Engine.LoadScene("game");
            frames(200);
            Assert.Equal("POS: 1 of 4", text("RankText"));
            Assert.Equal("LAP: 1 of 2", text("LapText"));
            // At frame 500 the player has not moved, having held no throttle, so all three AI cars
            // are ahead.
            frames(300);
            // the AI cars are past waypoint 1, the player behind the line
            Assert.Equal("POS: 4 of 4", text("RankText"));
            teleportLap("Bigallo", 30);
            // a lap ahead, though behind on waypoints
            Assert.Equal("LAP: 2 of 2", text("LapText"));
            Assert.Equal("POS: 1 of 4", text("RankText"));
        }

        [Fact]
        public void finishingFirstShowsRaceCompleteAddsTheRewardOnceAndTalliesTheScore()
        {
            Engine.LoadScene("game");
            driveLap(0, 327);
            Assert.True(shown("RaceCompletePanel"));
            Assert.False(shown("MainRacePanel"));
            // 100 + kills 0 + 1 + armor 110 + level 500
            Assert.Equal(711, coins());

            frames(450);
            // Read after 450 frames on the complete panel; the total text is checked only after
            // RcNextLevelButton is clicked.
            Assert.Equal("attack bonus:\n001", text("RcAttackText"));
            Assert.Equal("armor bonus:\n110", text("RcArmorText"));
            Assert.Equal("finish bonus:\n500", text("RcLevelText"));
            click("RcNextLevelButton");
            Assert.Equal("total bonus:\n611", text("RcTotalText"));
            frames(120);
            Assert.False(shown("HUD"));
            // 711 saved after the next level loads shows the reward was added once, not again on
            // leaving the panel.
            Assert.Equal(711, savedCoins());
        }

        [Fact]
        public void aWonRaceUnlocksTheNextLevelOnceAndNextLevelRacesIt()
        {
            Engine.LoadScene("game");
            driveLap(0, 327);
            click("RcMenuButton");
            frames(400);
            // The "\n" right after Level1 rules out the "(not interactable)" suffix, so level 1 is
            // now unlocked.
            Assert.Contains("LevelsPanel/Level1\n", screen());
            click("LevelsBackButton");
            click("ProfileButton");
            frames(1);
            Assert.Contains("ProfileProgressBar: fill 0.08", screen());

            // level 0 won again: no more progress; next level is level 1, the player second of 3
            click("ProfileBackButton");
            click("LevelsButton");
            click("Level0");
            click("PlayButton");
            // The 259 frames cover the load from the menu into the race before the same lap is
            // driven.
            driveLap(259, 327);
            click("RcNextLevelButton");
            frames(500);
            Assert.Equal("POS: 2 of 3", text("RankText"));
            near(new Vector3(-1.5f, 0, -6), pos("Bigallo"));
            Engine.LoadScene("menu");
            frames(2);
            // Level 2 stays locked: winning level 0 a second time unlocked nothing further.
            Assert.Contains("LevelsPanel/Level2 (not interactable)", screen());
            Assert.Contains("LevelsPanel/Level1\n", screen());
        }

        [Fact]
        public void destroyingEveryoneOnTheLastLevelLeavesProgressAndNextLevelReplaysIt()
        {
            // level 11: 5 racers, the player second on the grid
            levels().setGameProgress(11);
            // Progress is saved as 11 before choosing level 11, so the last level counts as
            // reached.
            levels().saveData();
            levels().setCurrentLevel(11);
            Engine.LoadScene("game");
            frames(330);
            foreach (string ai in new[] { "aiCar_0", "aiCar_2", "aiCar_3", "aiCar_4" })
            {
                // Twenty hits each on four AI cars end the race through the all-destroyed path
                // rather than the finish line.
                for (int i = 0; i < 20; i++) Engine.Send(ai, "OnParticleCollision", GUN);
            }
            frames(1);
            click("AdNextLevelButton");
            frames(500);
            Assert.Equal("POS: 2 of 5", text("RankText"));
            near(new Vector3(-1.5f, 0, -6), pos("Bigallo"));
            // Progress stays at 11, and AdNextLevelButton loaded level 11 again with the player
            // second of 5.
            Assert.Equal(11, levels().getGameProgress());
        }

        [Fact]
        public void finishingLaterShowsRaceLostAndNoReward()
        {
            Engine.LoadScene("game");
            // 600 frames of waiting let the AI cars finish ahead; 26 straight frames give the same
            // driving line as a winning lap.
            driveLap(600, 26);
            Assert.True(shown("HUD/RaceLostPanel/LostRestartButton"));
            Assert.False(shown("RaceCompletePanel"));
            Assert.Equal(100, savedCoins());
        }

        [Fact]
        public void pauseStopsTheRaceAndResumeGoesOnRespawnPutsTheCarBack()
        {
            Engine.LoadScene("game");
            frames(330);
            click("PauseButton");
            frames(1);
            Assert.True(shown("HUD/PausePanel/ResumeButton"));
            Assert.False(shown("MainRacePanel"));
            Vector3 ai = pos("aiCar_1");
            frames(50);
            // Paused for 50 frames, the AI car stays within 0.05 units of where it was.
            near(ai, pos("aiCar_1"));
            click("ResumeButton");
            frames(50);
            Assert.False(shown("PausePanel"));
            Assert.True(pos("aiCar_1").z > ai.z + 5f);

            Engine.SetKey(KeyCode.UpArrow, true);
            // 100 frames of left turn with throttle take the car off its line before the respawn.
            hold("LeftButton", 100);
            Engine.SetKey(KeyCode.UpArrow, false);
            click("RespawnButton");
            frames(1);
            // past waypoint 2 (-20, 20): on it, facing waypoint 3 (-20, -20), at rest
            near(new Vector3(-20, 0, 20), pos("Bigallo"));
            Assert.Equal(180f, heading("Bigallo"), 1);
            frames(10);
            // Ten frames later it is still on the waypoint, so the respawn left it at rest.
            near(new Vector3(-20, 0, 20), pos("Bigallo"));
        }

        [Fact]
        public void doubledRewardAfterTheVideoAddsTheCoinsOnceMore()
        {
            Engine.LoadScene("game");
            driveLap(0, 327);
            click("RcDoubleRewardButton");
            frames(1);
            // 611 doubled is 1222. The button then turns non-interactable, and a second click
            // changes nothing.
            Assert.Equal("total bonus:\n1222", text("RcTotalText"));
            Assert.False(Engine.Find("RcDoubleRewardButton").GetComponent<Button>().interactable);
            click("RcDoubleRewardButton");
            frames(1);
            Assert.Equal("total bonus:\n1222", text("RcTotalText"));
            // 100 start + 611 + 611 more = 1322 saved.
            Assert.Equal(1322, savedCoins());
        }

        [Fact]
        public void tutorialRaceShowsTheTutorialPanelsAndNoReward()
        {
            // The tutorial scene needs 253 frames before the same lap as the level 0 races can be
            // driven.
            Engine.LoadScene(Example.GameSetup.INTRO_SCENE);
            frames(253);
            driveLap(0, 327);
            Assert.True(shown("HUD/TutorialCompletePanel/TutorialCompleteMenuButton"));
            Assert.False(shown("RaceCompletePanel"));
            click("TutorialCompleteMenuButton");
            frames(400);
            Assert.True(shown("MenuCanvas/LevelsPanel/Level0"));
            // Finishing the tutorial unlocks nothing and adds no coins.
            Assert.Contains("LevelsPanel/Level1 (not interactable)", screen());
            Assert.Equal(100, savedCoins());
        }

        [Fact]
        public void anEndingIsRaisedOnceAndTheRaceIsOverAfterwards()
        {
            Engine.LoadScene("game");
            frames(330);
            foreach (string ai in new[] { "aiCar_1", "aiCar_2" })
            {
                // Six hits each destroy both AI cars on level 0, raising the all-destroyed ending.
                for (int i = 0; i < 6; i++) Assert.True(Engine.Send(ai, "OnParticleCollision", GUN));
            }
            frames(1);
            Assert.True(shown("AiDestroyedPanel"));
            int rewarded = coins();
            Assert.True(rewarded > 100);

            // the player then crosses the line first: no second ending, no second reward
            teleportLap("Bigallo", 20);
            frames(5);
            Assert.False(shown("RaceCompletePanel"));
            Assert.False(shown("MainRacePanel"));
            // The coin count is the same as right after the first ending.
            Assert.Equal(rewarded, coins());
        }
    }
}
