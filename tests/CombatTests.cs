using System.Linq;
using System.Text.RegularExpressions;
using Assets.Source.Base;
using Assets.Source.Modules.AssetsHandling;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Jobs 8 and 9 (combat, destruction endings) and AimingStabilizer. Hits are delivered with
    /// Engine.Send, as the stand-in detects no collisions.
    /// </summary>
    public class CombatTests : GameTest
    {
        /// <summary>
        /// Path of the player's Gatling gun projectile, passed as the other party of
        /// OnParticleCollision so that each send counts as one hit from that gun.
        /// </summary>
        private const string GUN = "Bigallo/Weapons/locater_GG/GattlingGun/Projectile";
        // the locator code of each BaseWeapon.WEAPON, in its order
        private static readonly string[] CODES = { "GG", "FG", "LG", "RL", "CD", "MD", "MB", "OB" };

        /// <summary>
        /// Every race test starts here, so the frame count sets where in the race the test begins
        /// acting.
        /// </summary>
        private static void race(int _frames = 330)
        {
            Engine.LoadScene("game");
            frames(_frames);
        }

        /// <summary>
        /// The key is released right after the frames, so any later frames() call runs with it up.
        /// </summary>
        private static void hold(KeyCode _key, int _frames)
        {
            Engine.SetKey(_key, true);
            frames(_frames);
            Engine.SetKey(_key, false);
        }

        // the content of the shown text of that name, or null
        private static string shown(string _name)
        {
            Match m = Regex.Match(screen(), "^text \\S*/" + Regex.Escape(_name) + ": \"(.*)\"$", RegexOptions.Multiline);
            return m.Success ? m.Groups[1].Value : null;
        }

        /// <summary>
        /// A false result from Engine.Send becomes a test failure naming the message and the path.
        /// </summary>
        private static void send(string _path, string _message, string _other)
        {
            Assert.True(Engine.Send(_path, _message, _other), _message + " not sent to " + _path);
        }

        /// <summary>
        /// One send per hit; with 10 points per hit a car of 60 armor goes down on the sixth.
        /// </summary>
        private static void shoot(string _car, int _hits)
        {
            for (int i = 0; i < _hits; i++) send(_car, "OnParticleCollision", GUN);
        }

        private static Transform at(string _path)
        {
            // Asserting here gives a failure naming the path instead of a null reference further
            // on.
            GameObject go = Engine.Find(_path);
            Assert.True(go != null, "no object " + _path);
            return go.transform;
        }

        private static int[] ammo(BaseWeapon[] _weapons)
        {
            // Kept in array order so two snapshots compare weapon by weapon.
            return _weapons.Select(w => w.ammo).ToArray();
        }

        [Fact]
        public void weaponsAreMountedOnTheirLocatorsAndThePlayerFiresBoth()
        {
            race();
            Assert.NotNull(Engine.Find("Bigallo/Weapons/locater_GG/GattlingGun"));
            Assert.NotNull(Engine.Find("Bigallo/Weapons/locater_OB/OilBarrel"));
            foreach (string car in new[] { "Bigallo", "aiCar_1", "aiCar_2" })
            {
                BaseWeapon[] mounted = at(car + "/Weapons").GetComponentsInChildren<BaseWeapon>();
                Assert.Equal(2, mounted.Length);
                // Offensive weapons come first in WEAPON, up to ROCKET_LAUNCHER, so exactly one of
                // the two mounted weapons is offensive.
                Assert.Single(mounted, w => w.weaponType <= BaseWeapon.WEAPON.ROCKET_LAUNCHER);
                // The locator name follows the weapon's enum index: a rocket launcher, index 3,
                // sits under locater_RL.
                Assert.All(mounted, w => Assert.Equal("locater_" + CODES[(int)w.weaponType], w.transform.parent.name));
            }

            hold(KeyCode.LeftControl, 20);   // a shot every 5 steps
            hold(KeyCode.LeftAlt, 3);
            frames(1);
            // Twenty frames at one shot per 5 give 4 shots, 50 - 4 = 46; three frames of LeftAlt
            // drop one oil spot, 50 - 1 = 49.
            Assert.Equal("46", shown("OffensiveAmmoText"));
            Assert.Equal("49", shown("DefensiveAmmoText"));
            Assert.NotNull(Engine.Find("OilSpot(Clone)"));

            hold(KeyCode.LeftControl, 300);  // the gun runs dry and stops at zero
            frames(1);
            Assert.Equal("0", shown("OffensiveAmmoText"));
        }

        [Fact]
        public void aiFiresWhileATargetIsInRangeAndStopsWhenItLeaves()
        {
            race();
            BaseWeapon[] weapons = at("aiCar_1/Weapons").GetComponentsInChildren<BaseWeapon>();
            Assert.Equal(2, weapons.Length);
            string[] ranges = { "aiCar_1/Aiming", "aiCar_1/Defending" };

            foreach (string r in ranges) send(r, "OnTriggerEnter", "Bigallo/Body");   // not a target
            frames(70);
            // A body that is not a target leaves both weapons at their starting 50.
            Assert.Equal(new[] { 50, 50 }, ammo(weapons));

            foreach (string r in ranges) send(r, "OnTriggerEnter", "Bigallo/Target");
            frames(70);
            Assert.All(weapons, w => Assert.True(w.ammo < 50, w.name + " did not fire"));

            foreach (string r in ranges) send(r, "OnTriggerExit", "Bigallo/Target");
            // The frame right after the exit is left out of the comparison, so only the 70 frames
            // after it must fire nothing.
            frames(1);
            int[] left = ammo(weapons);
            frames(70);
            Assert.Equal(left, ammo(weapons));
        }

        [Fact]
        public void aRocketFliesWithTheCarsSpeedAndExplodesOnCarsOnly()
        {
            // the player's choice: the rocket launcher (bought) and the mine deploy
            PersistentDataAssets persistentData = persistent();
            WeaponsAssets weaponsData = weapons();
            persistentData.setCurrentOffensiveWeapon(weaponsData.rocketLauncher);
            persistentData.setCurrentDefensiveWeapon(weaponsData.mineDeploy);
            // Without the unlock the bought rocket launcher is not the weapon that gets mounted.
            weaponsData.unlockWeapon(BaseWeapon.WEAPON.ROCKET_LAUNCHER);

            Engine.LoadScene("game");
            Engine.SetKey(KeyCode.UpArrow, true);
            frames(420);   // at top speed
            Assert.NotNull(Engine.Find("Bigallo/Weapons/locater_RL/RocketLauncher"));
            Assert.Null(Engine.Find("Bigallo/Weapons/locater_GG/GattlingGun"));

            // Two frames of LeftControl fire a single rocket.
            hold(KeyCode.LeftControl, 2);
            Transform car = at("Bigallo"), rocket = at("Rocket(Clone)");
            Vector3 carFrom = car.position, rocketFrom = rocket.position;
            frames(1);
            // With one step of 0.02 s the car's speed is carStep / 0.02, so the push moves the
            // rocket (100 + 750 × carStep) × 0.02² = 0.04 + 0.3 × carStep in one frame; a carStep
            // of 0.5 gives 0.19.
            float carStep = (car.position - carFrom).magnitude;
            Assert.True(carStep > 0.1f, "the car is not driving");
            // 100 plus 15 times the car's speed, as an acceleration over one physics step
            Assert.Equal(0.04f + 0.3f * carStep, (rocket.position - rocketFrom).magnitude, 3);

            // The defensive weapon is the mine deploy, so this drop makes Mine(Clone) exist for
            // the sends below.
            hold(KeyCode.LeftAlt, 2);
            foreach (string other in new[] { "Mine(Clone)", "Prefabs/Caltrop", "Prefabs/OilSpot" })
            {
                send("Rocket(Clone)", "OnCollisionEnter", other);
            }
            frames(15);
            Assert.Null(Engine.Find("Explosion(Clone)"));
            Assert.NotNull(Engine.Find("Rocket(Clone)"));

            send("Rocket(Clone)", "OnCollisionEnter", "aiCar_1");
            frames(1);
            Assert.NotNull(Engine.Find("Explosion(Clone)"));
            // The rocket and its explosion are both gone within 12 frames of the hit on a car.
            frames(11);
            Assert.Null(Engine.Find("Rocket(Clone)"));
            Assert.Null(Engine.Find("Explosion(Clone)"));
        }

        [Fact]
        public void anOilSpotMakesTheCarThatTouchesItSlip()
        {
            Engine.LoadScene("game");
            Engine.SetKey(KeyCode.UpArrow, true);
            frames(327);
            // Holding the left button for 71 frames turns the car to about 270.
            Engine.PointerDown("LeftButton");
            frames(71);
            Engine.PointerUp("LeftButton");
            hold(KeyCode.LeftAlt, 2);

            float before = at("Bigallo").eulerAngles.y;   // about 270: turned left
            send("OilSpot(Clone)", "OnCollisionEnter", "Bigallo");
            frames(10);
            // it slides toward heading 0 or -30, whichever it drew
            float turned = (at("Bigallo").eulerAngles.y - before + 540) % 360 - 180;
            // turned is the signed change wrapped into [-180, 180): from 270 to 300 gives (300 -
            // 270 + 540) % 360 - 180 = 30, and from 350 to 10 gives 20.
            Assert.True(turned > 10, "no slip: turned " + turned);
            Assert.Null(Engine.Find("OilSpot(Clone)"));
            // Touching the oil costs the player 2 of its 110 armor, and the spot is used up.
            Assert.Equal("108", shown("PlayerArmorText"));
        }

        [Fact]
        public void hitsLowerArmorAndAtZeroTheCarExplodesAndStops()
        {
            race();
            send("Bigallo", "OnParticleCollision", GUN);   // its own bullet
            shoot("aiCar_1", 1);
            frames(1);
            // Armor still 110 shows the player's own bullet did no damage, while the one hit on
            // aiCar_1 scored 10.
            Assert.Equal("110", shown("PlayerArmorText"));
            Assert.Equal("10", shown("ScoreText"));

            shoot("aiCar_1", 5);   // AI armor 60 on level 0
            frames(1);
            Vector3 wreck = at("aiCar_1").position;
            // The explosion is placed at the wrecked car, which then stays put for 20 frames.
            Assert.Equal(wreck, at("Explosion(Clone)").position);
            frames(20);
            Assert.Equal(wreck, at("aiCar_1").position);

            shoot("aiCar_1", 1);   // a wreck takes no more hits
            frames(1);
            // 60 is the six hits that counted, 10 each; the seventh, on the wreck, added nothing,
            // and with aiCar_2 still driving no panel appears.
            Assert.Equal("60", shown("ScoreText"));
            Assert.Null(Engine.Find("AiDestroyedPanel"));
        }

        [Fact]
        public void everyAiCarDestroyedShowsItsPanelAndPaysTheRewardOnce()
        {
            race();
            shoot("aiCar_1", 6);
            shoot("aiCar_2", 5);
            frames(1);
            // aiCar_1 is down after six hits but aiCar_2 still has 10 armor after five, so the
            // panel waits.
            Assert.Null(Engine.Find("AiDestroyedPanel"));

            shoot("aiCar_2", 1);
            frames(1);
            Assert.NotNull(Engine.Find("AiDestroyedPanel"));
            Assert.Null(Engine.Find("PlayerDestroyedPanel"));
            frames(600);

            restart();
            Engine.LoadScene("menu");
            frames(2);
            // A second payment of the reward would push the coins past 831.
            click("ProfileButton");
            frames(1);
            // 100 + (120 attack + 1) + 110 armor + 500
            Assert.Equal("831", shown("ProfileCoinsText"));
        }

        [Fact]
        public void thePlayerHitShowsItsArmorAndDestroyedShowsItsPanel()
        {
            race();
            // The player's target entering the Defending range makes aiCar_1 drop its defensive
            // weapon.
            send("aiCar_1/Defending", "OnTriggerEnter", "Bigallo/Target");
            frames(5);
            // the AI's defensive weapon is the mine deploy or the missile barrage
            bool mines = Engine.Find("Mine(Clone)") != null;
            string drop = mines ? "Mine(Clone)" : "Rocket(Clone)";
            int armor = 110 - (mines ? 20 : 30);
            send(drop, "OnCollisionEnter", "Bigallo");
            frames(1);
            Assert.Equal(armor.ToString(), shown("PlayerArmorText"));
            // The bar shows armor over 110 with two decimals: 90 / 110 gives 0.82 for a mine, 80 /
            // 110 gives 0.73 for a rocket.
            Assert.Contains("PlayerArmorBar: fill " + (armor / 110f).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), screen());

            // The first hit plus at most five more covers six mine hits of 20 (120 ≥ 110) or four
            // rocket hits of 30.
            for (int i = 0; i < 5 && Engine.Find("PlayerDestroyedPanel") == null; i++)
            {
                frames(62);
                send(drop, "OnCollisionEnter", "Bigallo");
                frames(1);
            }
            Assert.NotNull(Engine.Find("DestroyedRestartButton"));
            Assert.Null(Engine.Find("AiDestroyedPanel"));
            Vector3 wreck = at("Bigallo").position;
            hold(KeyCode.UpArrow, 20);   // the rockets' explosions are gone by now
            // Driving input no longer moves a destroyed player car.
            Assert.Equal(wreck, at("Bigallo").position);
            Assert.Equal(wreck, at("Explosion(Clone)").position);
        }

        [Fact]
        public void aimingStabilizerLevelsTheProjectilesAimByItsDegree()
        {
            GameObject gun = new GameObject("Gun");
            gun.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0.6f, 0.8f));
            Transform projectile = new GameObject("Projectile").transform;
            AimingStabilizer stabilizer = gun.AddComponent<AimingStabilizer>();
            stabilizer.projectileTransform = projectile;
            // One frame lets the stabilizer act once on the projectile.
            frames(1);
            // degree 2: the gun's forward plus three times its level part
            Vector3 expected = new Vector3(0, 0.6f, 3.2f);
            // The magnitude is √(0.36 + 10.24) ≈ 3.256, so the expected aim is about (0, 0.184,
            // 0.983).
            expected = expected / expected.magnitude;
            Assert.True((projectile.forward - expected).magnitude < 1e-3f, "aim " + projectile.forward);
        }
    }
}
