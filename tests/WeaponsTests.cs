/*
 * Checks the player's weapons in the city: the trays, equipping, firing, reloading, grenades, the
 * special attack and switching between owned guns. City marks the first level complete and the
 * story video as seen, then applies the test's own keys, so a test can override saved ammo or
 * owned weapons. W reads a weapon component from a scene object by name. Greyed counts the fading
 * slots of an ammo ring. Several tests equip the pistol by calling the inventory button of weapon
 * slot 2 directly instead of clicking through the tray.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Example.CityScene;

namespace Tests
{
    public class WeaponsTests : Play
    {
        void City(System.Action saved = null) => StartCity(() =>
        {
            // saved runs last, so any key it writes overrides the two defaults.
            PlayerPrefs.SetInt("Level1CompletedOnce", 1); PlayerPrefs.SetInt("StoryVideoDisplayed", 1); saved?.Invoke();
        });
        static PlayerWeaponObject W(string name) => Find(name).GetComponent<PlayerWeaponObject>();
        static int Greyed(string ring) => Find(ring).GetComponent<AmmoSlotHolder>().AmmoSlots.Count(s => s.StartFade);

        [Fact]
        public void EquipFireReloadThrowAndSpecialAttack()
        {
            City();
            Assert.Contains("SpecialAttack(x)", Do("click MeleeRangedTray", "wait 0.5", "show"));   // nobody in the zone yet
            Assert.Equal(2, PWBM.WS_MR_IC.ItemButtons.Count(i => i.Item_Icon.enabled));   // hands and pistol; the bat is sold
            Do("click WeaponItem(Clone) 3", "wait 0.5");
            // The pistol's ammo ring has 12 slots, matching the full clip that reload restores.
            Assert.Equal(12, Find("RW_AmmoRing").GetComponent<AmmoSlotHolder>().AmmoSlots.Count);
            // Two shots take the clip from 12 to 10, grey 2 ring slots and save the clip count,
            // while the reserve still reads 50.
            var s = Do("click Fire", "click Fire", "show");
            Assert.Contains("AmmoCount: (50)", s);
            Assert.Equal(10, W("Pistol").RW_CurrentAmmo);
            Assert.Equal(2, Greyed("RW_AmmoRing"));
            Assert.Equal(10, PlayerPrefs.GetInt("CurrentAmmo_Pistol"));
            Assert.Equal(60, Thug2.hm.health);   // he stands in the line, in front of the crate; his vision trigger lets shots by
            // Reload takes the 2 spent rounds from the reserve, 50 - 2 = 48, and the clip is back
            // at 12.
            Assert.Contains("AmmoCount: (48)", Do("click Reload", "wait 0.5", "show"));
            Assert.Equal(12, W("Pistol").RW_CurrentAmmo);

            Do("click ThrowableTray", "wait 0.5", "click WeaponItem(Clone) 2", "wait 0.5", "click Throw", "wait 0.4");
            // One throw leaves 2 grenades, so the grenade started with 3.
            Assert.Equal(2, W("Grenade").TW_CurrentAmmo);
            Assert.NotNull(Find("GrenadeProjectile(Clone)"));
            Do("wait 1");
            // By the end of the extra second, the throw no longer locks the player's movement.
            Assert.False(Player.GetComponent<Invector.vThirdPersonMotor>().LockMovement);

            Do("click WheelNext", "wait 1.1", "click WheelPrevious", "wait 1.1");
            // The leading space separates the live SpecialAttack button from the SpecialAttack(x)
            // form shown earlier.
            Assert.Contains(" SpecialAttack,", Do("enter SpecialAttackZone Thug1", "show"));
            Do("click SpecialAttack");
            Assert.True(Thug1.isDead);
            // A crate in the zone offers Action instead.
            Assert.Contains("Action", Do("enter SpecialAttackZone D_Crate", "show"));
        }

        [Fact]
        public void AGrenadeLobbedAtAThugInItsPathHurtsHimAndOneThrownAwayHurtsNobody()
        {
            City();
            Do("click ThrowableTray", "wait 0.5", "click WeaponItem(Clone) 2", "wait 0.5", "click Throw", "wait 2");
            Assert.Equal(90, Thug2.hm.health);
            Player.transform.rotation = Quaternion.Euler(0, 180, 0);
            Do("click Throw", "wait 2");
            // The first grenade costs Thug2 10 health; turned 180 degrees, the second lands away
            // from everyone and all three health values stay unchanged.
            Assert.Equal((90, 100, 100), (Thug2.hm.health, Thug1.hm.health, Gunman.hm.health));
        }

        [Fact]
        public void EmptyMagazineStopsFiringAndReloadNeedsRoomAndReserve()
        {
            City(() => { PlayerPrefs.SetInt("CurrentAmmo_Pistol", 0); PlayerPrefs.SetInt("TotalAmmo_Pistol", 0); });
            PS.PlayerWeapons[2].W_MRT_InventoryButton.OnItemButtonPressedButNotPressed();
            Do("click Fire", "wait 0.5", "click Reload", "wait 0.5");
            // With clip and reserve both at 0, neither Fire nor Reload changes anything: the clip
            // stays empty and the crate keeps 100 health.
            Assert.Equal(0, W("Pistol").RW_CurrentAmmo);
            Assert.Equal(100f, Find("TargetCrate").GetComponent<PropHealth>().propHealth);

            // With 4 in the clip, a full clip of 12 leaves room for 8 rounds, but only 5 are in
            // reserve, so all 5 move: 4 + 5 = 9, and the reserve falls to 0.
            W("Pistol").RW_TotalAmmo = 5; W("Pistol").RW_CurrentAmmo = 4;
            Do("click Reload", "wait 0.5");
            Assert.Equal((9, 0), (W("Pistol").RW_CurrentAmmo, W("Pistol").RW_TotalAmmo));   // the 4 rounds in the clip stay
            // A full clip has no room, so reload moves nothing and the reserve stays at 30.
            W("Pistol").RW_TotalAmmo = 30; W("Pistol").RW_CurrentAmmo = 12;
            Do("click Reload", "wait 0.5");
            Assert.Equal((12, 30), (W("Pistol").RW_CurrentAmmo, W("Pistol").RW_TotalAmmo));
        }

        [Fact]
        public void AGunWithoutAFirstPersonModelStillReloads()
        {
            City();
            PS.PlayerWeapons[2].W_MRT_InventoryButton.OnItemButtonPressedButNotPressed();
            // Clearing fps_gun checks that reload still fills the clip without the first-person
            // model.
            W("Pistol").fps_gun = null;
            W("Pistol").RW_CurrentAmmo = 4;
            Do("click Reload", "wait 0.5");
            Assert.Equal(12, W("Pistol").RW_CurrentAmmo);
        }

        [Fact]
        public void ATrayButtonPressedWhileTheOtherTraySlidesIsRefusedSoBothTraysStillClose()
        {
            City();
            // The second click comes while the throwable tray is still sliding and is refused;
            // after the waits neither tray is left open.
            Assert.Contains("[MeleeRangedTray is not interactable]", Do("click ThrowableTray", "click MeleeRangedTray", "wait 1"));
            Assert.False(PWBM.MeleeRanged_Tray.activeSelf);
            Do("click ThrowableTray", "wait 1");
            Assert.False(PWBM.ThrowWeapon_Tray.activeSelf);
        }

        [Fact]
        public void AFirstPersonShotHitsWhatIsAheadNotThePlayer()
        {
            City();
            PS.PlayerWeapons[2].W_MRT_InventoryButton.OnItemButtonPressedButNotPressed();
            Player.transform.position = new Vector3(10, 0, 20);
            Do("click SwitchView", "click BetaAccept", "wait 2", "click Fire");
            // From (10, 0, 20) in first-person view, one shot takes the crate from 100 to 75, so
            // the shot must reach the crate.
            Assert.Equal(75f, Find("TargetCrate").GetComponent<PropHealth>().propHealth);
        }

        [Fact]
        public void NextWeaponCyclesOwnedOnesOnly()
        {
            City();
            PS.PlayerWeapons[2].W_MRT_InventoryButton.OnItemButtonPressedButNotPressed();
            Do("click NextRanged");
            // Without WeaponID4 saved, NextRanged stays on weapon 2.
            Assert.Equal(2, PS.CurrentEquippedWeapon);

            City(() => PlayerPrefs.SetInt("WeaponID4", 1));
            PS.PlayerWeapons[2].W_MRT_InventoryButton.OnItemButtonPressedButNotPressed();
            Do("click NextRanged");
            // With weapon 4 owned, NextRanged goes from 2 to 4, weapon 4 fires a Bullet, and the
            // next press wraps back to 2.
            Assert.Equal(4, PS.CurrentEquippedWeapon);
            Do("click Fire");
            Assert.NotNull(Find("Bullet(Clone)"));
            Do("click NextRanged");
            Assert.Equal(2, PS.CurrentEquippedWeapon);
        }
    }
}
