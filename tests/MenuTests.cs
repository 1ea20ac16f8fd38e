/*
 * These tests drive the menu scene for the garage, car stat upgrades, the shop with its coin
 * packs, and the level and area unlocks. Each test opens the menu with the 100 starting coins
 * shifted by a chosen amount, then clicks through panels and pop-ups. It checks the screen dump
 * for texts, bars and prices, and restarts where needed to confirm what was saved. Prices in the
 * dump are checked against the coins so that a purchase either succeeds with an exact amount left
 * over or shows the shared not-enough message.
 */
using Assets.Source.Core;
using Assets.Source.Modules.Car;
using Assets.Source.Modules.AssetsHandling;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    // jobs 13-16: the garage, stat upgrades, the shop and coin packs, levels and areas
    public class MenuTests : GameTest
    {
        /// <summary>
        /// Coins are added after the menu has loaded, so the amount is applied on top of what the
        /// launch loaded. A negative amount subtracts: -60 leaves 100 - 60 = 40.
        /// </summary>
        private static void menu(int _addCoins = 0)
        {
            Engine.LoadScene("menu");
            frames(2);
            if (_addCoins != 0) persistent().addCoins(_addCoins);
        }

        /// <summary>
        /// This is the car the garage currently shows; the next and previous buttons change it.
        /// </summary>
        private static CarController shownCar() { return cars().playerCurrentCar; }
        private static CarsDataUpgrades upgrades(CarsDataUpgrades.CAR _car) { return cars().carDataUpgrades.Find(u => u.car == _car); }
        private static bool weaponUnlocked(WeaponsSpecs.WEAPON _weapon) { return weapons().weaponsSpecs.Find(w => w.weaponType == _weapon).getIsUnlocked(); }

        private static void clickThenFrame(string _path, int _frames = 1)
        {
            click(_path);
            frames(_frames);
        }

        /// <summary>
        /// Twelve frames let the garage panel finish opening; the tests wait the same number of
        /// frames after each car switch.
        /// </summary>
        private static void garage() { clickThenFrame("GarageButton", 12); }

        /// <summary>
        /// Every case where the coins fall short of a price shows this text.
        /// </summary>
        private const string NOT_ENOUGH = "You don't have enough coins";

        // 13. Garage

        [Fact]
        public void garageShowsEachCarWithItsBarsPricesAndAcceptOrBuy()
        {
            menu();
            // Setting the van's armor to 4 before the garage opens makes its bar read 0.40 and its
            // price 200. The jeep at level 1 shows 0.10 and 50.
            upgrades(CarsDataUpgrades.CAR.VAN).setCarArmorUpgrade(4);
            garage();
            Assert.NotNull(Engine.Find("M_Jeep"));
            Assert.Contains("ArmorBar: fill 0.10", screen());
            Assert.Contains("ArmorPriceText: \"50\"", screen());
            Assert.Contains("AcceptCarButton", screen());

            clickThenFrame("NextCarButton", 12);
            Assert.NotNull(Engine.Find("M_Van"));
            Assert.Null(Engine.Find("M_Jeep"));
            Assert.Equal(CarData.CAR.VAN, shownCar().carData.car);
            Assert.Contains("ArmorBar: fill 0.40", screen());
            Assert.Contains("ArmorPriceText: \"200\"", screen());
            // The van is locked, so its upgrade button is disabled and Buy replaces Accept.
            Assert.Contains("ArmorUpgradeButton (not interactable)", screen());
            Assert.Contains("BuyCarButton", screen());
            Assert.DoesNotContain("AcceptCarButton", screen());

            clickThenFrame("PreviousCarButton", 12);
            Assert.Equal(CarData.CAR.JEEP, shownCar().carData.car);
            clickThenFrame("AcceptCarButton");
            Assert.Contains("MainPanel/GarageButton", screen());
            Assert.DoesNotContain("GaragePanel", screen());
            // No frame of the switching may have thrown.
            Assert.Equal(0, Engine.ExceptionCount);
        }

        [Fact]
        public void garageBuysTheShownCarThroughTheQuickShop()
        {
            menu();
            garage();
            clickThenFrame("NextCarButton", 12);
            // 100 coins are short of the van's 7500.
            clickThenFrame("BuyCarButton");
            Assert.Contains(NOT_ENOUGH, screen());
            clickThenFrame("ShopCancelButton");

            // 100 + 7400 is exactly the 7500 price, so the purchase must leave 0 coins, which the
            // restart confirms was saved.
            persistent().addCoins(7400);
            clickThenFrame("BuyCarButton");
            Assert.Contains("Would you like to purchase Van?", screen());
            Assert.Contains("Price: 7500 coins", screen());
            clickThenFrame("ShopOkButton", 12);
            Assert.Contains("AcceptCarButton", screen());
            Assert.DoesNotContain("ShopPopUp", screen());

            restart();
            menu();
            Assert.True(upgrades(CarsDataUpgrades.CAR.VAN).getIsUnlocked());
            Assert.Equal(0, persistent().getCoinsAmount());
        }

        [Fact]
        public void racerQuickShopWeighsTheCoinsAgainstTheRacerPrice()
        {
            // 30000 coins buy the pickup (20000) but not the racer (35000)
            menu(29900);
            garage();
            // Three clicks on Next step past the van and the pickup to the racer.
            for (int i = 0; i < 3; i++) clickThenFrame("NextCarButton", 12);
            Assert.NotNull(Engine.Find("M_Racer"));
            clickThenFrame("BuyCarButton");
            Assert.Contains(NOT_ENOUGH, screen());
        }

        // 14. Car stat upgrade

        [Fact]
        public void statUpgradeRaisesTheLevelByOneSavesItAndTakesThePrice()
        {
            menu();
            garage();
            clickThenFrame("ArmorUpgradeButton");
            // The jeep's armor upgrade costs 50, so the starting 100 leaves 50.
            Assert.Contains("Do you confirm the purchase of Armor upgrade?", screen());
            Assert.Contains("UpgradeValueText: \"50\"", screen());
            clickThenFrame("UpgradeOkButton", 12);
            Assert.Contains("ArmorBar: fill 0.20", screen());
            Assert.Contains("ArmorPriceText: \"100\"", screen());
            Assert.DoesNotContain("UpgradePopUp", screen());

            restart();
            menu();
            Assert.Equal(2, upgrades(CarsDataUpgrades.CAR.JEEP).getCarArmorUpgrade());
            // Only armor is raised; top speed stays at level 1.
            Assert.Equal(1, upgrades(CarsDataUpgrades.CAR.JEEP).getCarTopSpeedUpgrade());
            Assert.Equal(50, persistent().getCoinsAmount());
        }

        [Fact]
        public void statUpgradeWithoutEnoughCoinsOffersTheCoinsPanelAndBack()
        {
            // This leaves 40 coins, below the 50 price, so the pop-up shows the not-enough text
            // and a coin button instead of OK.
            menu(-60);
            garage();
            clickThenFrame("ArmorUpgradeButton");
            Assert.Contains(NOT_ENOUGH, screen());
            Assert.DoesNotContain("UpgradeOkButton", screen());
            clickThenFrame("UpgradeBuyCoinsButton");
            // The coin button replaces both the garage and the pop-up with the coins panel. Back
            // returns to the garage with no purchase made and the 40 coins intact.
            Assert.Contains("CoinsPanel/CoinsPack1Tile", screen());
            Assert.DoesNotContain("GaragePanel", screen());
            Assert.DoesNotContain("UpgradePopUp", screen());

            clickThenFrame("CoinsBackButton");
            Assert.Contains("GaragePanel/ArmorUpgradeButton", screen());
            Assert.Equal(1, upgrades(CarsDataUpgrades.CAR.JEEP).getCarArmorUpgrade());
            Assert.Equal(40, persistent().getCoinsAmount());
        }

        [Fact]
        public void fullStatShowsFullAndSaysSo()
        {
            // At level 10 the price reads "full" and the pop-up offers neither OK nor the coin
            // button. The 100 + 10000 coins stay untouched.
            menu(10000);
            upgrades(CarsDataUpgrades.CAR.JEEP).setCarArmorUpgrade(10);
            garage();
            Assert.Contains("ArmorPriceText: \"full\"", screen());
            clickThenFrame("ArmorUpgradeButton");
            Assert.Contains("Armor upgrade is full!", screen());
            Assert.DoesNotContain("UpgradeOkButton", screen());
            Assert.DoesNotContain("UpgradeBuyCoinsButton", screen());
            Assert.Equal(10100, persistent().getCoinsAmount());
        }

        // 15. Shop

        [Fact]
        public void shopSellsCarsAndWeaponsForCoinsAndSavesThem()
        {
            // 100 + 12400 = 12500 coins buys the van for 7500 and the missile barrage for 2500,
            // leaving 2500 after the restart.
            menu(12400);
            clickThenFrame("ShopButton");
            Assert.Contains("VanTilePrice: \"7500\"", screen());
            Assert.Contains("MissileBarrageTilePrice: \"2500\"", screen());
            clickThenFrame("VanTile");
            Assert.Contains("Would you like to purchase Van?", screen());
            clickThenFrame("ShopOkButton");
            clickThenFrame("MissileBarrageTile");
            Assert.Contains("Would you like to purchase Missile Barrage?", screen());
            clickThenFrame("ShopOkButton");
            Assert.DoesNotContain("ShopPopUp", screen());

            restart();
            menu();
            Assert.True(upgrades(CarsDataUpgrades.CAR.VAN).getIsUnlocked());
            Assert.False(upgrades(CarsDataUpgrades.CAR.PICKUP).getIsUnlocked());
            Assert.True(weaponUnlocked(WeaponsSpecs.WEAPON.MISSLE_BARRAGE));
            Assert.False(weaponUnlocked(WeaponsSpecs.WEAPON.FLAK_GUN));
            Assert.Equal(2500, persistent().getCoinsAmount());
        }

        [Fact]
        public void shopWithoutEnoughCoinsLeadsToUnpaidCoinPacksAndBack()
        {
            menu();
            clickThenFrame("ShopButton");
            // 100 coins are short of the 2500 missile barrage, and the coin button from the shop
            // pop-up opens the coins panel.
            clickThenFrame("MissileBarrageTile");
            Assert.Contains(NOT_ENOUGH, screen());
            clickThenFrame("ShopBuyCoinsButton");
            Assert.Contains("CoinsPanel/CoinsPack1Tile", screen());
            Assert.DoesNotContain("ShopPopUp", screen());

            clickThenFrame("CoinsPack1Tile");
            Assert.Contains("Would you like to purchase 2500 coins?", screen());
            Assert.Contains("Price: 1.99", screen());
            // The billing store answers unpaid by default, so confirming the pack changes nothing:
            // coins stay at 100 and the weapon stays locked.
            clickThenFrame("ShopOkButton");
            Assert.Equal(100, persistent().getCoinsAmount());
            Assert.False(weaponUnlocked(WeaponsSpecs.WEAPON.MISSLE_BARRAGE));

            clickThenFrame("CoinsBackButton");
            Assert.Contains("ShopPanel/VanTile", screen());
            Assert.DoesNotContain("CoinsPanel", screen());
        }

        [Fact]
        public void paidCoinPackAddsItsCoinsAndSavesThem()
        {
            // The billing store's answer is static and outlives this test, so the finally block
            // resets it to unpaid for the tests that follow.
            Billing.Store.setAnswersPaid(true);
            try
            {
                menu();
                clickThenFrame("ShopButton");
                clickThenFrame("ShopCoinsButton");
                clickThenFrame("CoinsPack3Tile");
                clickThenFrame("ShopOkButton");
                restart();
                menu();
                // Pack 3 must add 20000 to the starting 100, and the restart shows that the sum
                // was saved.
                Assert.Equal(20100, persistent().getCoinsAmount());
            }
            finally
            {
                Billing.Store.setAnswersPaid(false);
            }
        }

        // 16. Levels and areas

        [Fact]
        public void levelsLockedByProgressUnlockForCoinsAndAreChosen()
        {
            // 100 + 900 is exactly the 1000 level price. Only the first locked level gets an
            // unlock button, and the kitchen area starts locked.
            menu(900);
            clickThenFrame("LevelsButton");
            string s = screen();
            Assert.Contains("Level0Info: \"short\\n1 laps\"", s);
            Assert.Contains("button MenuCanvas/LevelsPanel/Level1 (not interactable)", s);
            Assert.Contains("Level1UnlockButton", s);
            Assert.DoesNotContain("Level2UnlockButton", s);
            Assert.Contains("KitchenArea (not interactable)", s);
            Assert.Contains("AtticAreaUnlockButton", s);

            clickThenFrame("Level1UnlockButton");
            Assert.Contains("Would you like to unlock the level?", screen());
            Assert.Contains("Price: 1000 coins", screen());
            clickThenFrame("ShopOkButton");
            s = screen();
            Assert.Contains("Level1Info: \"mid\\n1 laps\"", s);
            Assert.DoesNotContain("Level1UnlockButton", s);
            // Unlocking level 1 moves the unlock button on to level 2.
            Assert.Contains("Level2UnlockButton", s);

            click("Level0");
            Assert.Equal(0, levels().getCurrentLevel());
            // Clicking a locked level leaves the current level unchanged; the selection takes
            // effect without waiting for a frame.
            click("Level2");
            Assert.Equal(0, levels().getCurrentLevel());
            click("Level1");
            Assert.Equal(1, levels().getCurrentLevel());

            restart();
            menu();
            // The unlock advanced progress to level 1 and spent all 1000 coins, and both were
            // saved.
            Assert.Equal(1, levels().getGameProgress());
            Assert.Equal(0, persistent().getCoinsAmount());
        }

        [Fact]
        public void kitchenAreaUnlocksForCoins()
        {
            // 100 + 7900 is exactly the 8000 area price. After the unlock, level 7's info appears
            // and the attic still needs buying.
            menu(7900);
            clickThenFrame("LevelsButton");
            clickThenFrame("KitchenAreaUnlockButton");
            Assert.Contains("Would you like to unlock the area?", screen());
            Assert.Contains("Price: 8000 coins", screen());
            clickThenFrame("ShopOkButton");
            string s = screen();
            Assert.DoesNotContain("KitchenArea (not interactable)", s);
            Assert.DoesNotContain("KitchenAreaUnlockButton", s);
            Assert.Contains("Level7Info", s);
            Assert.Contains("AtticAreaUnlockButton", s);

            restart();
            menu();
            // Unlocking the kitchen must raise the saved progress to 7, the level whose info it
            // revealed.
            Assert.Equal(7, levels().getGameProgress());
            Assert.Equal(0, persistent().getCoinsAmount());
        }

        [Fact]
        public void atticAreaWeighsTheCoinsAgainstTheAtticPrice()
        {
            // 10000 coins buy the kitchen area (8000) but not the attic (27000)
            menu(9900);
            // The not-enough text must appear straight from the area's unlock button, without any
            // confirmation pop-up.
            clickThenFrame("LevelsButton");
            clickThenFrame("AtticAreaUnlockButton");
            Assert.Contains(NOT_ENOUGH, screen());
        }
    }
}
