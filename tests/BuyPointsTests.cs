/*
 * Drives the city's purchase points end to end. Each test seeds saved cash through StartCity, runs
 * scripted Do steps, and checks both the text those steps return and the values saved in
 * PlayerPrefs. Prices are read back from changes in cash, so a wrong price first shows up as a
 * wrong Cash figure. Health is set directly through Hurt, so every heal can be traced from a known
 * start. The last test goes below the shops to the hit handlers of the tree, an ammo pickup and a
 * crate.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BuyPointsTests : Play
    {
        /// <summary>
        /// Writes the player's health straight into vtdc without any damage path, so each heal
        /// starts from an exact value such as 40 or 80.
        /// </summary>
        static void Hurt(float health) => CityScene.PS.vtdc.currentHealth = health;

        [Fact]
        public void JuiceAndLockPicksAreBoughtForCashAndTheFirstJuiceUnlocksMeals()
        {
            StartCity(() => Saved(500));
            var screen = Do("enter LockPickShop", "show");
            Assert.Contains("BuyText: Buy LockPick for 150$", screen);
            screen = Do("click Buy", "show");
            Assert.Contains("LockPicks: 1", screen);
            Assert.Contains("Cash: $350", screen);
            // Juice is only sold below full health, so Hurt comes first. From 40, buying adds 30
            // to reach 70, and the 20 price takes the 350 left after the lock pick down to 330.
            Hurt(40);
            Assert.Contains("JuiceText: Buy for 20$", Do("leave LockPickShop", "enter Juice", "show"));
            Do("click BuyJuice");
            Assert.Equal(70f, CityScene.PS.vtdc.currentHealth);
            Assert.Equal(330f, PlayerPrefs.GetFloat("Cash"));
            Assert.Equal(1, PlayerPrefs.GetInt("MealHealthUnlocked"));
            // The first juice purchase also brings up the level-complete panel after 1.7 seconds.
            Assert.Contains("LevelCompletePanel", Do("wait 1.7", "show"));
        }

        [Fact]
        public void HealthVideoHealsUpToMaxAndLeavingClosesThePanels()
        {
            StartCity(() => Saved(100));
            Hurt(80);
            Assert.Contains("HealthRewardPanel", Do("enter health", "show"));
            // From 80 the video leaves health at 100, the maximum. Cash stays at the seeded 100,
            // so this heal costs nothing.
            Do("click WatchVideoHealth", "wait 1.2");
            Assert.Equal(100f, CityScene.PS.vtdc.currentHealth);
            Assert.Equal(1, CityScene.GM.HealthConsumed);
            Assert.Equal(1, PlayerPrefs.GetInt("HospitalUnlocked"));
            Assert.Equal(100f, PlayerPrefs.GetFloat("Cash"));
            var screen = Do("click ContinueLC", "leave health", "show");
            Assert.DoesNotContain("HealthRewardPanel", screen);
            Assert.Null(CityScene.GM.currentItem);
        }

        [Fact]
        public void FullHealthAndShortCashLeaveBuyDisabled()
        {
            StartCity(() => Saved(10));
            var screen = Do("enter Juice", "show");
            Assert.Contains("JuiceText: Health is full !", screen);
            // At full health the buy button is shown disabled, marked (x) in the screen text.
            // After Hurt, the refusal names the 20 price instead, because 10 cash is short.
            Assert.Contains("BuyJuice(x)", screen);
            Hurt(50);
            screen = Do("leave Juice", "enter LockPickShop", "show");
            Assert.Contains("BuyText: Need 150$ to buy", screen);
            Assert.Contains("Buy(x)", screen);
            Assert.Contains("JuiceText: Need 20$ to buy", Do("leave LockPickShop", "enter Juice", "show"));
        }

        [Fact]
        public void AtmVideoPaysAndUnlocksAtmsForTheNextStart()
        {
            StartCity(() => Saved(10));
            // The ATM video pays 100, so 10 becomes 110, and its reward text is up once 2.6
            // seconds have passed.
            Assert.Contains("RewardText: Reward : 100$", Do("enter ATM", "click WatchVideoCash", "wait 2.6", "show"));
            Assert.Equal(110f, PlayerPrefs.GetFloat("Cash"));
            Assert.Equal(1, PlayerPrefs.GetInt("ATMUnlocked"));
            Assert.Null(Find("ATMUnlockedSign"));
            // The restart gets no seed, so the active third child of the ATM point comes from the
            // ATMUnlocked flag that the video saved.
            StartCity();
            Assert.True(CityScene.ATMPoint.transform.GetChild(2).gameObject.activeSelf);
        }

        [Fact]
        public void RifleIsBoughtWithItsAmmoThenRefilledAtTheShownQuarterPrice()
        {
            StartCity(() => Saved(2000));
            Do("enter GunShop", "click EnterGunShop", "wait 1", "click NextRack", "tap RifleStand");
            var rifle = CityScene.PS.PlayerWeapons[4];
            Do("click Buy");
            Assert.True(rifle.W_IsAvailable);
            Assert.Equal(rifle.RW_TotalAmmo, rifle.RW_CurrentAmmo);
            // The rifle costs 800 (2000 to 1200) and comes with full ammo. Its refill is shown at
            // 200, a quarter of that price, and paying it leaves 1000.
            Assert.Equal(1200f, PlayerPrefs.GetFloat("Cash"));
            Assert.Contains("BuyText: Refill for 200$", Do("wait 1.1", "show"));
            Do("click Buy");
            Assert.Equal(1000f, PlayerPrefs.GetFloat("Cash"));
            Assert.Equal(rifle.RW_TotalAmmo_MAX, rifle.RW_TotalAmmo);
        }

        [Fact]
        public void OwnedGunsRefillWithCashShortOfTheirFullCost()
        {
            StartCity(() => Saved(1150));
            // From 1150 the 800 rifle leaves 350. That is short of the rifle's full price but
            // still covers its 200 refill.
            Do("enter GunShop", "click EnterGunShop", "wait 1", "click NextRack", "tap RifleStand", "click Buy");
            Assert.Contains("BuyText: Refill for 200$", Do("wait 1.1", "show"));
            Do("click Buy", "click BackToWeapons", "wait 3", "click NextRack", "tap BladesStand", "wait 1", "click Buy");
            // The refill leaves 150. The blades take 100 to leave 50, and their refill is a
            // quarter of 100, so 25 pays for it and 25 remains.
            Assert.Equal(50f, PlayerPrefs.GetFloat("Cash"));
            Assert.Contains("BuyText: Refill for 25$", Do("wait 1.1", "show"));
            Do("click Buy");
            Assert.Equal(25f, PlayerPrefs.GetFloat("Cash"));
            Assert.Equal(CityScene.PS.PlayerWeapons[5].TW_TotalAmmo_MAX, CityScene.PS.PlayerWeapons[5].TW_TotalAmmo);
        }

        [Fact]
        public void BatIsSoldOnceAndOnlyItsSwingHitsTheTreeOrAThug()
        {
            StartCity(() => Saved(150));
            Assert.Contains("BuyText: Buy for 100$", Do("enter BatShop", "show"));
            Do("click Buy");
            Assert.True(CityScene.PS.PlayerWeapons[1].W_IsAvailable);
            Assert.Equal(50f, PlayerPrefs.GetFloat("Cash"));
            Assert.Contains("BuyText: Weapon already have", Do("wait 1.1", "show"));
            // The bat is equipped through the weapon tray. Touching the tree with it, without a
            // swing, leaves the tree's health at 30.
            Do("leave BatShop", "click MeleeRangedTray", "wait 0.5", "click WeaponItem(Clone) 2", "enter Tree Bat", "leave Tree Bat");
            Assert.Equal(30, CityScene.Tree.ResourceHealth);
            // After MeleeAttack, one swing's contact takes the tree from 30 to 20 and the thug to
            // 75.
            Do("click MeleeAttack", "enter Tree Bat", "enter Thug1 Bat");
            Assert.Equal(20, CityScene.Tree.ResourceHealth);
            Assert.Equal(75, CityScene.Thug1.hm.health);
        }

        [Fact]
        public void BatIsNotGivenWhenCashFellBelowItsPriceWhileOffered()
        {
            StartCity(() => Saved(150));
            Do("enter BatShop");
            // Cash falls from 150 to 50 after the offer opens, so the price is checked again when
            // Buy is clicked.
            CityScene.GM.UseResource(GameManager.ResourceType.Cash, 100);
            Assert.Contains("ShortOfMoneyPanel", Do("click Buy", "show"));
            Assert.False(CityScene.PS.PlayerWeapons[1].W_IsAvailable);
            Assert.Equal(50f, PlayerPrefs.GetFloat("Cash"));
        }

        [Fact]
        public void AmmoPickupTreeAndPropGiveWayToTheirHits()
        {
            StartCity(() => Saved(10));
            var pistol = CityScene.PS.PlayerWeapons[2];
            int ammo = pistol.RW_TotalAmmo;
            Do("enter AmmoPickup", "wait 2.1");
            // The pickup adds 30 rounds to the pistol's reserve and is gone after 2.1 seconds.
            Assert.Equal(ammo + 30, pistol.RW_TotalAmmo);
            Assert.Null(Find("AmmoPickup"));

            var bat = CityScene.PS.PlayerWeapons[1].transform;
            for (int i = 0; i < 2; i++) CityScene.Tree.ApplyHitDamage(bat);
            // Only the third hit gives the tree a Rigidbody. That hit also credits one wood, and
            // five seconds later the tree is switched off.
            Assert.Null(CityScene.Tree.GetComponent<Rigidbody>());
            CityScene.Tree.ApplyHitDamage(bat);
            Assert.NotNull(CityScene.Tree.GetComponent<Rigidbody>());
            Assert.Contains("Wood: Wood: 1", Do("show"));
            Do("wait 5.1");
            Assert.False(CityScene.Tree.gameObject.activeSelf);

            var crate = Find("TargetCrate").GetComponent<PropHealth>();
            for (int i = 0; i < 4; i++) crate.GetDamage();
            Assert.Equal(0f, crate.propHealth);
            // Four hits bring the crate to 0 without destroying it. The fifth, landing at 0,
            // destroys it and turns on its TweenRotation.
            Assert.False(crate.isDestroyed);
            crate.GetDamage();
            Assert.True(crate.isDestroyed);
            Assert.True(crate.GetComponent<TweenRotation>().enabled);
        }
    }
}
