/*
 * Plays rounds from the start menu and checks running, jumping, attacking, egg hatching, losing
 * and reviving, pause, and the moving helicopters and traffic. A drag stays held until release, so
 * a wait after a drag keeps the player moving, and later checks depend on the positions earlier
 * steps reached.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests : Play
{
    [Fact]
    public void TheJoystickRunsAndTurnsThePlayerWhoJumpsAndLands()
    {
        // Half a second of forward drag brings the player to z 9, while the distance label reads 2
        // m rather than the raw z.
        Do("tap MenuController _StartGame", "drag 0 100", "wait 0.5");
        var body = Player.transform;
        Assert.Equal(9, body.position.z, 0);
        Assert.Equal("2 m", Get<Text>("Distance").text);

        Do("drag 0 -100", "wait 0.5");
        Assert.Equal(6, body.position.z, 0);
        // A sideways drag turns the body to between 40 and 70 degrees instead of moving it
        // sideways.
        Do("drag 100 0", "wait 0.5");
        Assert.InRange(body.eulerAngles.y, 40, 70);

        // Releasing first makes the height check measure the jump alone; 0.8 s after the tap the
        // player is back at height 0 and no longer jumping.
        Do("release", "tap Player Jump", "wait 0.2");
        Assert.True(body.position.y > 0.5f);
        Do("wait 0.6");
        Assert.Equal(0, body.position.y);
        Assert.False(Player.isJump);

        // An attack halts the run even with the drag held, so z stays the same across the last
        // half second.
        Do("drag 0 100", "tap Player Attack", "wait 0.7");
        var z = body.position.z;
        Do("wait 0.5");
        Assert.Equal(z, body.position.z);
        Assert.Equal(Vector3.zero, GameObject.Find("Joystick").transform.position);
    }

    [Fact]
    public void AFullEggHatchesAChickIntoTheFlock()
    {
        Do("tap MenuController _StartGame", "wait 1.5");
        // 1.5 s of play fills a tenth of the egg, which matches the 15 s fill time that ShopTests
        // works from.
        Assert.Equal(0.1f, Get<Image>("EggBar").fillAmount, 2);
        Assert.False(Shown("EggButton"));

        // The worm behind the player fills the egg at once.
        Do("drag 0 -100", "wait 1.5", "release", "wait 0.4");
        Assert.True(Shown("EggButton"));
        // Hatching adds one chick, updates the Flock label and spends the egg, which drops below
        // 5.
        Do("tap Player BtnEgg", "wait 0.4");
        Assert.Single(Player.chicksin);
        Assert.Equal(" :  1", Get<Text>("Flock").text);
        Assert.True(Player.Egg < 5);
    }

    [Fact]
    public void ADrownedPlayerLosesAndIsRevivedAtTheStart()
    {
        Drown();
        Assert.True(Shown("Lose"));
        Assert.False(Shown("Game") || Player.enabled);
        Assert.True(PlayerPrefs.GetInt("MaxTime") > 0);

        // Reviving restores full health and puts the player back at z 0.
        Do("tap Player Ressurect", "wait 0.1");
        Assert.True(Player.enabled);
        Assert.Equal(Player.healthMax, Player.Health);
        Assert.Equal(0, Player.transform.position.z, 0);

        Do("tap GameController _LeaveRound 0");
        Assert.True(Shown("Menu"));
    }

    [Fact]
    public void PauseShowsItsPanelAndTheControlsFadeOut()
    {
        Do("tap MenuController _StartGame", "drag 0 100", "wait 0.5", "release", "wait 2");
        // After two idle seconds the attack button has faded to half alpha; once play resumes from
        // pause it fades to zero.
        Assert.Equal(0.5f, Get<Image>("AttackButton").color.a, 1);

        Do("tap UIController ChangeState Pause");
        Assert.True(Shown("Pause"));
        Assert.False(Shown("Game") || Shown("Lose"));
        Assert.Equal("Flock size : 0 pumas\nDistance : 3 meters", Get<Text>("PauseInfo").text);

        Do("tap UIController ChangeState Game", "wait 2.5");
        Assert.False(Shown("Pause"));
        Assert.Equal(0, Get<Image>("AttackButton").color.a, 1);
    }

    [Fact]
    public void HelicoptersArriveAndTrafficDrives()
    {
        Do("tap MenuController _StartGame", "wait 1");
        var rotor = Object.FindObjectOfType<heli>().transform;
        // One second into the round a heli sits at (0, 20, 40), two levels below EnemyBox, with a
        // bullet at z 140 and a car at z 44; after 11 more seconds two to four helis exist.
        Assert.Equal(new Vector3(0, 20, 40), rotor.position);
        Assert.Equal("EnemyBox", rotor.parent.parent.gameObject.name);
        Assert.NotEqual(Quaternion.identity, rotor.rotation);
        Assert.Equal(140, GameObject.Find("Bullet").transform.position.z, 0);
        Assert.Equal(44, GameObject.Find("Car").transform.position.z, 1);

        Do("wait 11");
        Assert.InRange(Object.FindObjectsOfType<heli>().Length, 2, 4);
    }
}
