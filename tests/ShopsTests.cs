/*
 * Exercises the city's gun and clothing shops end to end through scripted input strings, then
 * starts the city again to check that purchases survive in PlayerPrefs. The amount given to Saved
 * comes back as the shop money, so each test fixes its own starting cash. A later StartCity() with
 * no setup sees only what the first run wrote. The gun shop test follows the door, the shop
 * camera, the racks and the exit, checking which scene objects switch on and off at each step. The
 * cloth tests check the charge, the saved keys and which items are worn or still offered.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ShopsTests : Play
    {
        [Fact]
        public void GunShopDoorsZoneRacksAndUnlockKeptForTheNextStart()
        {
            StartCity(() => Saved(1000));
            Do("enter GunShopDoor", "wait 1.1");
            // Going through the door moves the player to a fixed interior point and switches
            // pedestrians and traffic off until the exit door is used.
            Assert.Equal(new Vector3(-140, 0, -15), CityScene.Player.transform.position);
            Assert.False(CityScene.Pedestrians.activeSelf);
            Assert.False(CityScene.Traffic.activeSelf);
            Assert.Contains("GunShopBriefText: Guns and ammo. Step in to buy.", Do("enter GunShop", "show"));
            var screen = Do("click EnterGunShop", "wait 0.6", "show");
            Assert.Contains("ShopMoney: $1000", screen);
            // Entering the shop hides the city controls and the player camera and hands the view
            // to the shop camera; closing the shop reverses both.
            Assert.False(CityScene.UI.controls.activeSelf);
            Assert.True(CityScene.GunShop.ShopCamera.gameObject.activeSelf);
            Assert.False(CityScene.PlayerCam.activeSelf);
            Assert.Contains("RifleRackLabel", Do("click NextRack", "show"));
            Do("tap RifleStand", "wait 2", "click Buy");
            // Tapping the stand zooms the shop camera in below 35 degrees of field of view;
            // BackToWeapons must widen it past 55 within the 3-second wait.
            Assert.True(CityScene.GunShop.ShopCamera.fieldOfView < 35f);
            Do("click BackToWeapons", "wait 3");
            Assert.True(CityScene.GunShop.ShopCamera.fieldOfView > 55f);
            Do("click NextRack", "click NextRack");
            // After three NextRack clicks in all, the first weapons group is expected to be
            // showing again.
            Assert.True(CityScene.GunRacks.weaponsGroup[0].activeSelf);
            Assert.DoesNotContain("BuyText", Do("click CloseGunShop", "wait 0.6", "show"));
            Assert.True(CityScene.UI.controls.activeSelf);
            Assert.True(CityScene.PlayerCam.activeSelf);
            Do("leave GunShop", "enter GunShopExit", "wait 1.1");
            Assert.Equal(new Vector3(-100, 0, -10), CityScene.Player.transform.position);
            Assert.True(CityScene.Pedestrians.activeSelf);
            Assert.True(CityScene.Traffic.activeSelf);

            // This start has no setup, so the unlocked shop, the open sign and owned weapon 4 can
            // only come from what the first run saved.
            StartCity();
            Assert.True(CityScene.GunShop.isUnlocked);
            Assert.NotNull(Find("GunShopOpenSign"));
            Assert.Equal(1, PlayerPrefs.GetInt("WeaponID4"));
            Do("click MeleeRangedTray", "wait 0.5", "click WeaponItem(Clone) 4");
            Assert.Same(CityScene.PS.PlayerWeapons[4], CityScene.PS.currentRangedWeapon);
        }

        [Fact]
        public void AnExitDoorWithStopFlagsStillTurnsPedsAndTrafficOn()
        {
            StartCity(() => Saved(0));
            // Both stop flags are set on the exit door, yet leaving through it must still bring
            // pedestrians and traffic back.
            CityScene.GunShopExit._b_StoptPeds = CityScene.GunShopExit._b_StopTrafic = true;
            Do("enter GunShopDoor", "wait 1.1", "leave GunShopDoor", "enter GunShopExit", "wait 1.1");
            Assert.True(CityScene.Pedestrians.activeSelf);
            Assert.True(CityScene.Traffic.activeSelf);
        }

        [Fact]
        public void ClothBoughtIsChargedSavedWornAndHiddenNextStart()
        {
            StartCity(() => Saved(1000));
            Assert.Contains("ClothShopBriefText: New clothes for a new you.", Do("enter ClothShop", "show"));
            Do("click EnterClothShop", "wait 0.6", "click Cap");
            // The cap costs 300, so the starting 1000 drops to 700, and the purchase is saved
            // under both pc_head_1 and CDC_Head.
            Assert.Equal(300, CityScene.Clothes._i_CostOfCurrentPurchasingItem);
            var screen = Do("click BuyCloth", "show");
            Assert.Contains("ShopMoney: $700", screen);
            Assert.Equal(1, PlayerPrefs.GetInt("pc_head_1"));
            Assert.Equal(1, PlayerPrefs.GetInt("CDC_Head"));
            Assert.Contains("WornHead1: Head 1", screen);
            Assert.DoesNotContain("WornHead0", screen);
            Assert.DoesNotContain("Cap", screen.Replace("ClothShop", ""));

            StartCity();
            // After the restart the bought cap is no longer offered, while the hat still is.
            screen = Do("enter ClothShop", "click EnterClothShop", "wait 0.6", "show");
            Assert.Contains("WornHead1: Head 1", screen);
            Assert.Contains("PlayerHead1: Head 1", screen);   // the player in the city wears it too
            Assert.Contains("Hat", screen);
            Assert.DoesNotContain("Cap", screen);
        }

        [Fact]
        public void ClothWithoutEnoughCashChangesNothing()
        {
            StartCity(() => Saved(100));
            var screen = Do("enter ClothShop", "click EnterClothShop", "wait 0.6", "click Hat", "click BuyCloth", "show");
            Assert.Contains("NotEnoughCashPanel", screen);
            // With only 100 in cash the purchase is refused: saved cash, the pc_head_2 key and the
            // worn head 0 all stay as they were.
            Assert.Equal(100f, PlayerPrefs.GetFloat("Cash"));
            Assert.Equal(0, PlayerPrefs.GetInt("pc_head_2"));
            Assert.Contains("WornHead0: Head 0", screen);
        }
    }
}
