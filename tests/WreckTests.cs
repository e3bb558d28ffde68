/*
 * Checks that the shop opens on return from a round, wrecking a building by running into it and
 * the coin a wreck drops. ChaserTests covers the fights with the chasers a wreck releases:
 * attacks, chick help, bites, worms, the no-damage challenge, and falling props and cars.
 * WreckTheBuilding sets up a round with the building already down, and Random.InitState seeds
 * Unity's random generator so drops and enemy choices repeat from run to run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WreckTests : Play
{
    [Fact]
    public void TheMenuOpensOnTheShopOnlyAfterARoundLeftForIt()
    {
        // A saved inShop flag alone still opens the menu at launch; only leaving a round with 1
        // opens the shop.
        Engine.Reset();
        PlayerPrefs.SetInt("inShop", 1);
        Game.Launch();
        Assert.True(Shown("Menu"));

        Do("tap MenuController _StartGame", "tap GameController _LeaveRound 1");
        Assert.True(Shown("Shop"));
        Assert.False(Shown("Menu"));
    }

    [Fact]
    public void RunningIntoTheBuildingThreeTimesWrecksIt()
    {
        // After 0.8 s of forward drag the player has hit the building once, leaving it 2 health,
        // and is held short of z 10.
        Do("tap MenuController _StartGame", "drag 0 100", "wait 0.8");
        var building = Get<build>("Building");
        Assert.Equal(2, building.health);
        Assert.True(Player.transform.position.z < 10);

        // Holding the drag 2.1 s longer lands the other two hits: one building counted, score 250
        // and three chasers released, with a crash effect, ruins and a building that sinks and is
        // gone 7 s later.
        Do("wait 2.1", "release");
        var gc = GameController.Instance;
        Assert.Equal((1, 250, 3), (gc.levelStats.buildings, gc.score, gc.chasersList.Count));
        Assert.True(Shown("CrashEffect(Clone)") && Shown("Ruins(Clone)"));
        Assert.True(building.transform.position.y < 0);
        // The sinking building wobbles by at most 0.1 degree about its own axis.
        Assert.InRange(building.transform.eulerAngles.y, 0, 0.1f);
        Do("wait 7");
        Assert.False(Shown("Building"));
    }

    [Fact]
    public void ACoinFromAWreckSpinsAndIsPickedUp()
    {
        // Seed 6 makes the wreck drop a coin, which spins where it lies; running over it picks it
        // up, so after the round the shop shows 1 coin.
        Random.InitState(6);
        WreckTheBuilding();
        var coin = Object.FindObjectOfType<coin>();
        var turn = coin.transform.rotation;
        Do("wait 0.5");
        Assert.NotEqual(turn, coin.transform.rotation);

        Do("drag 0 100", "wait 2");
        Assert.False(coin);
        Do("tap GameController _LeaveRound 1", "wait 0.1");
        Assert.Equal("1", Get<Text>("ShopCoins").text);
    }
}

public class ChaserTests : Play
{
    [Fact]
    public void AttacksKillATouchingEnemyForEgg()
    {
        WreckTheBuilding();
        // The hit lands between 0.5 and 0.7 s after the tap and takes 10 of the enemy's 30 health.
        Do("wait 3", "tap Player Attack", "wait 0.5");
        var enemy = Player.TargetAttack.GetComponent<aiChaser>();
        Assert.Equal(30, enemy.health);
        Do("wait 0.2");
        Assert.Equal(20, enemy.health);

        // Two more attacks kill the enemy, which gives 25 to 27 egg, disables and hides it, and
        // removes it from attakers.
        Do("tap Player Attack", "wait 0.8", "tap Player Attack", "wait 0.5");
        float egg = Player.Egg;
        Do("wait 0.2");
        Assert.False(enemy.enabled || enemy.gameObject.activeSelf);
        Assert.InRange(Player.Egg - egg, 25, 27);
        Assert.DoesNotContain(enemy.gameObject, Player.attakers);
    }

    [Fact]
    public void AChickBitesThePlayersAttackers()
    {
        // The chick hatches as in RoundTests, then follows the run and bites an enemy from the
        // player's attakers.
        Do("tap MenuController _StartGame", "drag 0 -100", "wait 1.5", "release", "wait 0.4", "tap Player BtnEgg", "drag 0 100", "wait 6");
        var chick = Assert.Single(Player.chicksin);
        Assert.Contains(chick.TargetAttack, Player.attakers);
        Assert.True(chick.TargetAttack.GetComponent<aiChaser>().health < 30);
    }

    [Fact]
    public void FightersChaseAndBiteThePlayer()
    {
        WreckTheBuilding();
        // Within 3 s all three released chasers are biting; the lost health is a multiple of 5,
        // and the health bar, damage overlay and heart scale show it.
        Assert.Equal(Vector3.one, GameObject.Find("Heart").transform.localScale);
        Do("wait 3");
        Assert.Equal(3, Player.attakers.Count);
        // Each bite takes 5.
        Assert.True(Player.health < Player.healthMax);
        Assert.Equal(0, (Player.healthMax - Player.health) % 5);
        Assert.Equal(Player.health / Player.healthMax, Get<Image>("HealthBar").fillAmount);
        Assert.True(Get<Image>("DamageOverlay").color.a > 0);
        Assert.True(GameObject.Find("Heart").transform.localScale.x > 1);
    }

    [Fact]
    public void AWormRestoresHealthAndEgg()
    {
        WreckTheBuilding();
        Do("wait 3");
        float health = Player.health;
        // Running back onto the worm removes it, raises health and fills the egg past 90.
        Do("drag 0 -100", "wait 1", "release");
        Assert.False(Shown("Worm"));
        Assert.True(Player.health > health);
        Assert.True(Player.Egg > 90);
    }

    [Fact]
    public void AHitAfterACleanRunCompletesTheNoDamageChallengeUnlessItWasSkipped()
    {
        WreckTheBuilding();
        Do("wait 3");
        Assert.True(GameController.Instance.selectedChallenges[0].isCompleted);

        // Skipping challenge 0 before the next round, with seed 0 for the same wreck, leaves it
        // incomplete even though the player is hurt.
        Do("tap GameController _LeaveRound 0", "tap ShopManager Test1", "tap MenuController SkipChallenge 0");
        Random.InitState(0);
        WreckTheBuilding();
        Do("wait 3");
        Assert.True(Player.health < Player.healthMax);
        Assert.False(GameController.Instance.selectedChallenges[0].isCompleted);
    }

    [Fact]
    public void PropsFallAWreckedCarStopsAndChasersKeepTheirCap()
    {
        WreckTheBuilding();
        var gc = GameController.Instance;
        var firstChaser = gc.chasersList[0];
        // Running forward knocks a prop loose, with gravity on and constraints freed; 5 s later
        // the props are gone and one car has been wrecked and stays still.
        Do("drag 0 100", "wait 2");
        var prop = Get<Rigidbody>("Prop");
        Assert.True(prop.useGravity && prop.constraints == RigidbodyConstraints.None);

        Do("wait 5");
        Assert.False(Shown("Prop") || Shown("SolidProp"));
        Assert.Equal(1, gc.levelStats.cars);
        var car = GameObject.Find("Car").transform.position;
        Do("wait 1");
        Assert.Equal(car, GameObject.Find("Car").transform.position);
        // The chaser list still holds 4, and its first chaser has been destroyed.
        Assert.Equal(4, gc.chasersList.Count);
        Assert.True(firstChaser == null);
    }
}
