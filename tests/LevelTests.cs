/*
 * Checks the scripts' behaviour by playing the example level with the same text commands that
 * Level.Run takes. xUnit makes a new instance for each test, so the constructor reloads the level
 * and each test starts from freshly built objects. The helpers discard Run's status lines and read
 * objects by name instead. Copies made during play are found by their (Clone) names.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each feature of the scripts, played through the example's level with typed commands.
/// </summary>
public class LevelTests
{
    public LevelTests() => Level.Load();

    static void Run(params string[] lines) => Array.ForEach(lines, line => Level.Run(line));

    static GameObject Find(string name) => GameObject.Find(name);

    static Vector2 Velocity() => Find("Player").GetComponent<Rigidbody2D>().velocity;

    static string Shown(string name) => Find(name).activeInHierarchy ? Find(name).GetComponent<Text>().text : "closed";

    [Fact]
    public void HoldingRightOrLeftRunsUpToMaxSpeedFacingThatWay()
    {
        Run("right 2");
        // 2 * 0.75 + 2 = 3.5 is the speed expected after two held frames; twenty more frames are
        // expected to stop at 5.
        Assert.Equal(2f * 0.75f + 2f, Velocity().x);
        Run("right 20");
        Assert.Equal(5f, Velocity().x);
        Assert.True(Find("Player").transform.position.x > 3f);
        Run("left 20");
        Assert.Equal(-5f, Velocity().x);
        // A negative x scale is how facing left is read, as in Status.
        Assert.Equal(-1f, Find("Player").transform.localScale.x);
    }

    [Fact]
    public void SpaceJumpsOnlyFromTheGround()
    {
        // Space is pressed off the ground first; wait 0.1 then plays 5 frames before the checks.
        Run("leave Player Ground", "key Space", "wait 0.1");
        Assert.Null(Find("JumpSound(Clone)"));
        Assert.Equal(0f, Velocity().y);
        Run("touch Player Ground", "key Space", "wait 0.1");
        Assert.NotNull(Find("JumpSound(Clone)"));
        Assert.Equal(6.5f, Velocity().y);
    }

    /// <summary>
    /// At 0 frames the player is at 1.5, left of the soldier at 2, and is expected to be pushed
    /// left. After 40 frames right it is past the soldier and expected to be pushed right. The
    /// speed is 6.5 either way, to two decimals.
    /// </summary>
    [Theory]
    [InlineData(0, -1f)]
    [InlineData(40, 1f)]
    public void AHitKnocksThePlayerAwayFromTheSoldier(int framesRight, float side)
    {
        Run($"right {framesRight}", "wait 1", "touch Player Soldier", "right 5");
        Assert.Equal(side * 6.5f, Velocity().x, 2);
    }

    [Fact]
    public void TouchingAnNpcOpensItsLinesWithFAndSUntilTheLast()
    {
        Run("touch Player NPC");
        Assert.True(Find("Bubble").activeInHierarchy);
        Run("key F");
        Assert.Equal("Hola, viajero.", Shown("Chat"));
        Assert.False(Find("Player").GetComponent<PlayerController>().ActivateMovement);
        Run("key S");
        Assert.Equal("Cuidado con los soldados.", Shown("Chat"));
        Run("key S");
        Assert.Equal("closed", Shown("Chat"));
        Assert.True(Find("Player").GetComponent<PlayerController>().ActivateMovement);
        // The last F comes after leaving the NPC; the bubble and the chat are both expected closed
        // then.
        Run("leave Player NPC", "touch Player NPC", "key F", "leave Player NPC", "key F");
        Assert.False(Find("Bubble").activeInHierarchy);
        Assert.Equal("closed", Shown("Chat"));
    }

    [Fact]
    public void ClickingTheSignShowsItsTextsUntilTheLast()
    {
        Run("click Sign");
        Assert.Equal("Bosque del norte.", Shown("Cartel"));
        Run("key S");
        Assert.Equal("Peligro: soldados.", Shown("Cartel"));
        Run("key S");
        Assert.Equal("closed", Shown("Cartel"));
    }

    [Fact]
    public void PressingEHitsEveryEnemyInRangeByNameOncePerCooldown()
    {
        // The first press is expected to remove Soldier at 2 and Sqwabble at 2.5. Two more presses
        // in back-to-back frames are expected to leave SQ-03 standing.
        Run("key E");
        Assert.NotNull(Find("TailSound(Clone)"));
        Assert.True((bool)Find("Player").GetComponent<Animator>().parameters["Attack"]);
        Assert.Null(Find("Soldier"));
        Assert.Null(Find("Sqwabble"));
        Run("key E", "key E");
        Assert.NotNull(Find("SQ-03"));
    }

    [Fact]
    public void TheSoldierHurtsOnTouchFiresAndDiesToAnyHit()
    {
        Run("send Soldier Fire");
        // The bullet copy is expected at the soldier's x of 2.
        Assert.Equal(2f, Find("Bullet(Clone)").transform.position.x);
        Assert.NotNull(Find("ShootSound(Clone)"));
        Run("touch Player Soldier");
        Assert.Null(Find("Heart3"));
        Find("Soldier").GetComponent<SoldierAttack>().Damage(1);
        Assert.Null(Find("Soldier"));
        Assert.True(Find("SoldierEssence").activeInHierarchy);
    }

    [Fact]
    public void EachHitCostsAHeartOutsideTheInvincibilityAndTheLastReloadsTheLevel()
    {
        var player = Find("Player");
        // Timed against the invincibility of 1 s set in Build. A first hit costs a heart, and a
        // second at once is expected to cost nothing. Hits 1.3 s later and 1.1 s after that each
        // cost a heart, the last leaving none.
        Run("touch Player Soldier", "wait 0.3");
        Assert.Null(Find("Heart3"));
        Assert.NotNull(Find("HitSound(Clone)"));
        Assert.Equal("Transparent", player.GetComponent<SpriteRenderer>().material.name);
        Run("touch Player Soldier");
        Assert.NotNull(Find("Heart2"));
        Run("wait 1", "touch Player Soldier", "wait 1.1", "touch Player Soldier");
        Assert.Null(Find("Heart1"));
        Assert.True(Find("Death").activeInHierarchy);
        Assert.True(Find("BlueEssence").activeInHierarchy);
        Assert.False(Find("HealthBar").activeInHierarchy);
        Assert.False(player.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Find("Transition").activeInHierarchy);
        // After 1.1 s more the level is expected to be built again: a different Player object with
        // all three hearts back.
        Run("wait 1.1");
        Assert.NotSame(player, Find("Player"));
        Assert.NotNull(Find("Heart3"));
    }

    [Fact]
    public void TheRoomCameraIsOnWhileThePlayerIsInsideAndLeavingClosesTheChat()
    {
        // Console output is redirected into log so the EXIT line written during the leave can be
        // checked.
        var log = new StringWriter();
        Console.SetOut(log);
        Run("touch Player Room");
        Assert.True(Find("RoomCam").activeInHierarchy);
        Run("touch Player NPC", "key F", "key S", "leave Player Room");
        Assert.False(Find("RoomCam").activeInHierarchy);
        Assert.Contains("EXIT", log.ToString());
        Assert.Equal("closed", Shown("Chat"));
        Run("wait 0.1");
        Assert.True(Find("Player").GetComponent<PlayerController>().ActivateMovement);
        Run("key F");
        Assert.Equal("Hola, viajero.", Shown("Chat"));
    }

    [Fact]
    public void TheCountdownShowsTheRemainingWholeSecondsDownToZero()
    {
        // wait 1 is 50 frames and should show 299; 301 s more runs past the end, and the text is
        // expected to stay at 0.
        Run("wait 1");
        Assert.Equal("299", Shown("Clock"));
        Run("wait 301");
        Assert.Equal("0", Shown("Clock"));
    }

    [Fact]
    public void DefeatingTheBossSwitchesTheMusicToVictory()
    {
        // Presses are spaced by 2.1 s. After two the theme still plays; after the third and 5 more
        // frames, the boss's transition and the victory clip are expected.
        Run("key E", "wait 2.1", "key E");
        Assert.Equal("Theme", Find("Music").GetComponent<AudioSource>().clip.name);
        Run("wait 2.1", "key E", "wait 0.1");
        Assert.True(Find("BossTransition").activeInHierarchy);
        Assert.Equal("Victory", Find("Music").GetComponent<AudioSource>().clip.name);
        Assert.True(Find("Music").GetComponent<AudioSource>().isPlaying);
    }
}
