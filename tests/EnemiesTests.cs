/*
 * Exercises thugs, a gunman, a patroller and police officers. It covers detection, chasing,
 * damage, kills and the heat they raise. Each test starts with 1000 cash and drives enemies
 * through trigger steps or direct GetHit calls. Results are read from the screen lines listing
 * health, chasing state, heat and police count. Heat decides how many officers are sent and how
 * they are armed.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class EnemiesTests : Play
    {
        /// <summary>
        /// Seeds the level-one flag and 1000 cash, which is the base for the 950 left after the
        /// hospital fee in the last test.
        /// </summary>
        static void Saved() { PlayerPrefs.SetInt("Level1CompletedOnce", 1); PlayerPrefs.SetFloat("Cash", 1000); }

        [Fact]
        public void ThugSeesChasesAndBeatsThePlayerToWastedThenRespawn()
        {
            StartCity(Saved);
            CityScene.Player.transform.position = new Vector3(7, 0, 16); // Thug2 comes on a diagonal
            Do("enter Thug2Vision", "wait 1");
            // Thug2 chases within a second of seeing the player. His bat then takes 25 in two
            // seconds, leaving 75.
            Assert.Contains("Thug2: health 100/100, bar 1, chasing", Screen());
            Do("enter Thug2Bat", "wait 2");
            Assert.Contains("player health 75", Screen());
            Do("wait 5");
            var s = Screen();
            // Five seconds later the player is wasted with timeScale at 0.5. The failed panel
            // comes six seconds after that, and Continue restores full health at (10, 0, 10).
            Assert.Contains("WastedText: WASTED", s);
            Assert.Equal(0.5f, Time.timeScale);
            Assert.Contains("LevelFailedPanel", Do("wait 6", "show"));
            s = Do("click ContinueLF", "wait 3", "show");
            Assert.Contains("player at (10.0, 0.0, 10.0)", s);
            Assert.Contains("player health 100", s);
        }

        [Fact]
        public void BackAtTheStartSpotAfterACarTripNoThugSeesThePlayerUntilHeWalksIntoASight()
        {
            StartCity(Saved);
            Assert.DoesNotContain("chasing", Do("enter Car1Door", "click EnterCarDoor", "wait 1.5", "click ExitCarDoor", "wait 3", "show"));
            // After the car trip no thug chases. Pushing the stick along x for 0.8 seconds brings
            // the player into Thug1's sight.
            Assert.Contains("Thug1: health 100/100, bar 1, chasing", Do("stick 1 0", "wait 0.8", "stick 0 0", "wait 1", "show"));
        }

        [Fact]
        public void AKillCountsFiresItsEventsAndRaisesHeatWhilePoliceAreAbout()
        {
            StartCity(Saved);
            // The mission is wired by hand so that a kill counts against Mission1's five enemies.
            GameManager.currentActiveLevel = 1;
            CityScene.GM.currentLevelManager = CityScene.Mission1;
            CityScene.Mission1.levelEnemies = 5;
            int fired = 0;
            CityScene.Thug1.ThisKilled.AddListener(() => fired++);
            CityScene.Thug1.GetHit(30);
            var s = Do("wait 0.1", "show");
            // A 30 hit leaves 70 of 100 with the bar at 0.7, raises heat to 1 and sets one officer
            // chasing. The special attack then kills, counts one defeat, fires ThisKilled once and
            // lifts heat to 2.
            Assert.Contains("Thug1: health 70/100, bar 0.7, chasing", s);
            Assert.Contains("heat 1, police chasing 1", s);
            Do("enter SpecialAttackZone Thug1", "click SpecialAttack");
            Assert.True(CityScene.Thug1.isDead);
            Assert.Equal(1, CityScene.Mission1.enemiesDefeated);
            Assert.Equal(1, fired);
            Assert.Contains("heat 2, police chasing 1", Screen());
            // a hit on the dead changes nothing
            CityScene.Thug1.GetHit(30);
            Assert.Equal(1, CityScene.Mission1.enemiesDefeated);
            Assert.Equal(1, fired);
            Assert.Equal(0, CityScene.Thug1.hm.health);
        }

        [Fact]
        public void AThugWithoutAPedestrianControllerDiesAndAlertsHisPartnersOnlyWhenKilled()
        {
            StartCity(Saved);
            var t = CityScene.Thug1;
            t.op = null;
            t.partners = new[] { CityScene.Thug2.gameObject };
            t.alertPartnersAfter = EnemyAI_Alternate.AlertPartnersAfter.Killed;
            t.GetHit(30);
            // With op set to null, the 30 hit leaves Thug2 unaware. Only the hit that kills alerts
            // him, and the dead thug's capsule collider is turned off.
            Assert.False(CityScene.Thug2.playerDetected);
            t.GetHit(100);
            Assert.False(t.GetComponent<CapsuleCollider>().enabled);
            Assert.True(CityScene.Thug2.playerDetected);
        }

        [Fact]
        public void AGunmanWhoseShotsHitACrateEndsHisBurstAndFiresAgain()
        {
            StartCity(Saved);
            Do("enter GunmanVision", "wait 0.5");
            Find("TargetCrate").transform.position = new Vector3(10, 0, 7.5f);   // between him and the player
            Do("wait 7");
            var rw = CityScene.Gunman.rangedWeapons;
            // 150 samples 0.02 seconds apart span three seconds. Seeing isFiring both false and
            // true shows that the burst ended and started again.
            var firing = Enumerable.Range(0, 150).Select(_ => { Do("wait 0.02"); return rw.isFiring; }).ToArray();
            Assert.Contains(false, firing);
            Assert.Contains(true, firing);
        }

        [Fact]
        public void KillingAPasserByRaisesHeatABribeLetsItCoolAndAPoliceDeathAddsTwo()
        {
            StartCity(Saved);
            CityScene.Walker.GetHit(100);
            // The passer-by's death gives heat 1 with one officer chasing. 29 seconds at the bribe
            // point stop the chase while heat stays at 1, and two seconds more clear the heat.
            Assert.Contains("heat 1, police chasing 1", Do("wait 0.1", "show"));
            Do("enter BribePoint", "wait 29");
            Assert.Contains("heat 1, police chasing 0", Screen());
            Assert.Null(CityScene.Cop.aicc.target);   // bribed, he no longer heads for the player
            Assert.DoesNotContain("heat", Do("wait 2", "show"));
            CityScene.Cop.GetHit(100);
            // With heat cleared, killing the cop sets it to 2.
            Assert.Equal(2f, CityScene.GM.fs.current_heatLevel);
        }

        [Fact]
        public void ACarThePlayerDrivesRunsAThugOverNotAParkedOneNorOneInHisSight()
        {
            StartCity(Saved);
            Do("enter Thug1 Car2");
            // Parked Car2 touching Thug1 kills nothing. Only Car1, driven by the player, kills him
            // on contact with his body.
            Assert.False(CityScene.Thug1.isDead);
            Do("enter Car1Door", "click EnterCarDoor", "wait 1.5", "enter Thug1Vision Car1");
            Assert.False(CityScene.Thug1.isDead);   // only his body is run over, not his sight
            Do("enter Thug1 Car1");
            Assert.True(CityScene.Thug1.isDead);
        }

        [Fact]
        public void APatrollerStopsHisRoundsToChaseAndResumesThemWhenThePlayerLeavesHisBlock()
        {
            StartCity(Saved);
            var p = CityScene.Patroller;
            var patrol = p.GetComponent<RunCirclesNavMesh>();
            Do("wait 3");
            // After three seconds on his rounds he is near z 55. Entering his block and his sight
            // turns RunCirclesNavMesh off and starts the chase.
            Assert.InRange(p.transform.position.z, 53f, 57f);
            Do("enter PatrolBlock", "enter PatrollerVision", "wait 1");
            Assert.False(patrol.enabled);
            Assert.Contains("Patroller: health 100/100, bar 1, chasing", Screen());
            Do("leave PatrolBlock", "wait 1");
            // Leaving the block resumes the rounds toward PatrolPointA at speed 1.5.
            Assert.True(patrol.enabled);
            Assert.Equal(Find("PatrolPointA"), p.aicc.target.gameObject);
            Assert.Equal(1.5f, p.nma.speed);
            // seen again (his vision is back after 7 s), he chases and strikes
            Do("wait 7", "enter PatrollerVision", "wait 20", "enter PatrollerFist", "wait 1");
            // His fist takes 5, leaving 95.
            Assert.Contains("player health 95", Screen());
        }

        [Fact]
        public void WithHeatUpThePoliceNodeSendsOneOfficerArmedForTheHeat()
        {
            StartCity(Saved);
            CityScene.Thug1.GetHit(30);
            CityScene.Player.transform.position = new Vector3(10, 0, -10);
            // At the police node, heat 1 shows two officers chasing, and the one sent out carries
            // a melee weapon.
            Assert.Contains("heat 1, police chasing 2", Do("wait 0.1", "show"));
            var node = Find("PoliceNode").GetComponent<Nodes>();
            var officer = System.Array.Find(node.pooledObjects, o => o.gameObject.activeSelf);
            Assert.Equal(EnemyAI_Alternate.ATTACK_TYPE.MeleeWeapon, officer.Current_Attack_Type);
            // away and back again: the second officer stays home, the cap is one
            CityScene.Player.transform.position = new Vector3(10, 0, 10);
            Do("wait 0.1");
            CityScene.Player.transform.position = new Vector3(10, 0, -10);
            Do("wait 0.1");
            // Leaving and coming back sends no second officer: one stays active, and
            // currentPoliceNPC stays at 1.
            Assert.Single(node.pooledObjects, o => o.gameObject.activeSelf);
            Assert.Equal(1, CityScene.WM.currentPoliceNPC);
        }

        [Fact]
        public void AnOfficerSentOutWhileThePlayerDrivesShootsAtTheCar()
        {
            StartCity(Saved);
            CityScene.Thug1.GetHit(30, false, true);   // a gun hit: heat 2, the officer comes armed
            Do("enter Car1Door", "click EnterCarDoor", "wait 1.5");
            var car = Find("Car1");
            car.transform.position = new Vector3(10, 0, -70);
            Assert.DoesNotContain("Exception", Do("wait 10"));   // his health bar faces the car camera
            // Ten seconds after the car is placed at z -70, the officer has damaged it below 100.
            Assert.True(car.GetComponent<CarScript>().health < 100);
        }

        [Fact]
        public void AnOptimizedOfficerSentOutUnderHeatChasesAtOnce()
        {
            StartCity(Saved);
            var node = Find("PoliceNode").GetComponent<Nodes>();
            foreach (var o in node.pooledObjects) o.Optimized_AI = EnemyAI_Alternate.OPTIMIZED_AI.YES;
            CityScene.Thug1.GetHit(30);
            CityScene.Player.transform.position = new Vector3(10, 0, -10);
            Do("wait 0.1");
            var officer = System.Array.Find(node.pooledObjects, o => o.gameObject.activeSelf);
            // Sent out under heat, an optimized officer already has playerDetected set, with both
            // nma and aicc enabled.
            Assert.True(officer.playerDetected);
            Assert.True(officer.nma.enabled && officer.aicc.enabled);
        }

        [Fact]
        public void WithoutHeatAnOfficerSentOutUnseenGoesBackToThePool()
        {
            StartCity(Saved);
            CityScene.Player.transform.position = new Vector3(10, 0, -10);
            Assert.DoesNotContain("Exception", Do("wait 0.5"));
            Assert.Equal(1, CityScene.WM.currentPoliceNPC);
            CityScene.Player.transform.position = new Vector3(10, 0, 30);   // out of sight
            Do("wait 2.5");
            // Out of sight at z 30 with no heat, the officer is withdrawn within 2.5 seconds, and
            // the count returns to 0.
            Assert.Equal(0, CityScene.WM.currentPoliceNPC);
        }

        [Fact]
        public void GunmanShootsForTheWeaponsDamageAndAFreeRoamFailSendsToHospitalForAFee()
        {
            StartCity(Saved);
            Do("enter GunmanVision", "wait 7");
            var hp = CityScene.PS.vtdc.currentHealth;
            // Health ends below 100 on a multiple of 10.
            Assert.True(hp < 100 && hp % 10 == 0);
            CityScene.Walker.levelFailIfKilled = true;
            CityScene.Walker.GetHit(10);
            Assert.DoesNotContain("LevelFailedPanel", Do("wait 2", "show"));   // hurt, not killed
            CityScene.Walker.GetHit(100);
            Do("wait 2");
            // With levelFailIfKilled set, a 10 hit fails nothing, but the killing hit fails the
            // level with the Hospital spawn state. Continuing places the player at (50, 0, -20)
            // and takes 50 of the 1000.
            Assert.Equal(GameManager.SpawnState.Hospital, GameManager.spawnState);
            var s = Do("click ContinueLF", "wait 3", "show");
            Assert.Contains("player at (50.0, 0.0, -20.0)", s);
            Assert.Contains("Cash: $950", s);
        }
    }
}
