using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in engine is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing a player does, played through the scenes that example/ builds with typed
/// input lines; a test only sets the player's facing or position before what it tries.
/// </summary>
public class PlayTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test begins with error output discarded
    /// and the game restarted at the title.
    /// </summary>
    public PlayTests()
    {
        Console.SetError(TextWriter.Null);
        Game.Start();
    }

    /// <summary>
    /// Hands each line to the game in order and returns the status line the assertions search; a
    /// leading number is that frame's length in seconds, so "click Play" then "1" moves the clock
    /// from 04:59 to 04:58.
    /// </summary>
    static string Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Line(line);
        }
        return Game.Status();
    }

    /// <summary>
    /// Looked up afresh on each use, so it still finds the player after a restart or scene load
    /// replaces every object.
    /// </summary>
    static Transform Player => Object.FindObjectOfType<Player_Movement>().transform;

    /// <summary>
    /// Sets yaw only and zeroes pitch, so a test can aim at one object whatever earlier mouse turns
    /// did.
    /// </summary>
    static void Face(float yaw)
    {
        Player.eulerAngles = new Vector3(0, yaw, 0);
    }

    static string Enter(params int[] digits)
    {
        foreach (int digit in digits)
        {
            // Keypad keys sit at yaw 225 + 10 × digit: digit 7 gives 295, the facing the reach
            // test uses, and digit 2 gives 245.
            Face(225 + 10 * digit);
            Play("E", "");
        }
        return Game.Status();
    }

    // Digs the mound with the shovel and puts the shovel down.
    static void Dig()
    {
        // Each Mouse0 either picks up or puts down, so the first click at yaw 0 takes the shovel,
        // E at yaw 45 digs, and the last click leaves the hands empty.
        Face(0);
        Play("Mouse0");
        Face(45);
        Play("E");
        Face(0);
        Play("Mouse0");
    }

    // Digs, breaks the rock with the pickaxe, opens the chest with the key and takes the gem.
    static void OpenChest()
    {
        Dig();
        Face(45);
        Play("Mouse0");
        Face(90);
        Play("E");
        Face(45);
        Play("Mouse0");
        Face(90);
        Play("Mouse0");
        // Yaw 135 faces the chest, where E opens it and the two clicks end with the gem held, as
        // the tools test checks.
        Face(135);
        Play("E", "Mouse0", "Mouse0");
    }

    [Fact]
    public void TitleFreesTheCursorPlayLoadsTheLevelQuitEnds()
    {
        Assert.Equal("title | cursor Confined shown", Game.Status());
        // The clock already reads 04:59 when the level first shows.
        Assert.StartsWith("level | clock 04:59", Play("click Play"));
        // Returns to the title within the same test so Quit can be clicked.
        Game.Start();
        Play("click Quit");
        Assert.True(Game.Quit);
    }

    [Fact]
    public void ClockCountsDownThenShowsLossAndLoadsTitle()
    {
        Assert.Contains("clock 04:58 ", Play("click Play", "1"));
        // From 04:58, 299.5 more seconds run the clock out and show the loss; the title comes back
        // more than 4 but at most 5.5 seconds after that.
        Assert.Contains("ending LoseSprite", Play("299.5"));
        Assert.StartsWith("level", Play("4"));
        Assert.StartsWith("title", Play("1.5"));
    }

    [Fact]
    public void KeypadTakesADigitOnlyWithinReach()
    {
        Play("click Play");
        Face(295);
        // Backed 1.2 units away from the 7 key, E gives no prompt and enters nothing; had 7 been
        // entered, the 4, 5, 3, 2 that follow would leave 2, 4, 5, 3 and fail the check.
        Player.position = new Vector3(0, 1, 0) - Player.forward * 1.2f;
        Assert.Contains("prompt \"\"", Play("E", ""));
        Player.position = new Vector3(0, 1, 0);
        Assert.Contains("prompt \"Press E to input 7\"", Play(""));
        Enter(4, 5, 3, 2);
        Assert.True(Object.FindObjectOfType<BombCodeInput>().checkStatus());
    }

    [Fact]
    public void RightCodeDefusesAndWrongCodeLeavesTheBombArmed()
    {
        Play("click Play");
        // A wrong last digit leaves no ending and the clock running; the next four digits
        // overwrite all four slots in turn, so the code matches, the clock blanks and the win
        // shows.
        Assert.Contains("ending - ", Enter(4, 5, 3, 3));
        Assert.Contains("clock 04:58", Play("1"));
        Assert.Contains("clock --:-- | prompt \"Press E to input 2\" | hint Controls | ending WinSprite", Enter(4, 5, 3, 2));
        Assert.StartsWith("title", Play("5"));
    }

    [Fact]
    public void HintsFollowTheTimerAndWhatIsLookedAt()
    {
        Assert.Contains("hint Controls", Play("click Play"));
        // Controls shows first, the bomb hint after 5 seconds, and no timed hint after 10.
        Assert.Contains("hint BombHint", Play("5"));
        Assert.Contains("hint - ", Play("5"));
        Assert.Contains("prompt \"Left Click to Pick up objects\"", Game.Status());
        Face(90);
        Assert.Contains("prompt \"Press E to Interact\" | hint RockHint", Play("E", ""));
        Dig();
        Face(45);
        Assert.Contains("hint PickHint", Play("E", "Mouse0"));
        Face(90);
        // Holding the pickaxe, E on the rock breaks it instead of showing its hint.
        Assert.Contains("hint PickHint", Play("E"));
    }

    [Fact]
    public void LeftClickCarriesAndDrops()
    {
        Play("click Play");
        GameObject shovel = GameObject.Find("Shovel");
        Assert.Contains("held Shovel", Play("Mouse0"));
        Face(90);
        Play("");
        Transform camera = Object.FindObjectOfType<PickUpObject>().transform;
        // While carried, the shovel sits at (0.5, -0.5, 0.8) along the camera's own axes and
        // follows the turn to yaw 90.
        Assert.Equal(camera.position + camera.TransformDirection(new Vector3(0.5f, -0.5f, 0.8f)), shovel.transform.position);
        // A second click drops it; a second later it is unparented and rests at height 0.85.
        Assert.Contains("held - ", Play("Mouse0", "1"));
        Assert.Null(shovel.transform.parent);
        Assert.Equal(0.85f, shovel.transform.position.y, 2);
        // Looked at while it falls, it falls freely.
        shovel.transform.position = new Vector3(0, 2, 1.2f);
        Face(0);
        Play("0.6");
        Assert.Equal(0.85f, shovel.transform.position.y, 2);
    }

    [Fact]
    public void ToolsDigTheMoundBreakTheRockAndOpenTheChest()
    {
        Play("click Play");
        Face(45);
        Play("Mouse0");
        Assert.Equal("EmptyTag", GameObject.Find("Pickaxe").tag);
        GameObject lid = GameObject.Find("ChestLid");
        OpenChest();
        Assert.Null(GameObject.Find("DirtMound"));
        Assert.Null(GameObject.Find("BigTallRock"));
        Assert.False(lid.GetComponent<MeshCollider>().enabled);
        Assert.Equal(new Vector3(0.0155f, 0, 0.0196f), lid.transform.localPosition);
        Assert.Contains("held Gem", Game.Status());
    }

    [Fact]
    public void HeldGemShowsTheCodeOnlyWhileLookingAtIt()
    {
        Play("click Play");
        OpenChest();
        Face(180);
        // With the gem held, yaw 180 shows 4532, the same digits the keypad accepts.
        Assert.Contains("shown 4532", Play("", ""));
        // Facing the ramp: the gem's cast now hits something else.
        Face(270);
        Assert.Contains("shown - ", Play("", ""));
        Face(180);
        // Dropping the gem clears both the held and shown entries.
        Play("", "Mouse0");
        Assert.Contains("held - | shown - ", Play("", ""));
    }

    [Fact]
    public void MouseTurnsTheBodyAndPitchStopsAtNinetyDegrees()
    {
        Assert.Contains("cursor Locked hidden", Play("click Play"));
        Assert.EndsWith("yaw 45 pitch 0", Play("0.5 MouseX=1"));
        // A mouse move turns by Sensitivity a unit, however long its frame.
        Assert.EndsWith("yaw 90 pitch 0", Play("MouseX=30"));
        Assert.EndsWith("yaw 90 pitch 45", Play("0.5 MouseY=1"));
        // The last two moves push pitch past each end, and it stops at 90 and -90.
        Assert.EndsWith("yaw 90 pitch 90", Play("2 MouseY=1"));
        Assert.EndsWith("yaw 90 pitch -90", Play("3 MouseY=-1"));
    }

    [Fact]
    public void PlayerWalksSprintsJumpsHugsSlopesAndRespawns()
    {
        Play("click Play", "1");
        Face(180);
        // Facing 180, forward is -z, so distance walked is minus z: about 3 units in one second,
        // and sprinting adds more than 1.
        Play("1 Vertical=1");
        float walked = -Player.position.z;
        Player.position = new Vector3(0, 1, 0);
        Play("1 Vertical=1 Sprint");
        Assert.InRange(walked, 2.9f, 3.1f);
        Assert.True(-Player.position.z > walked + 1);
        // A jump rises above 2 within 0.2 seconds and settles back at height 1 a second later.
        Play("Jump", "0.2");
        Assert.True(Player.position.y > 2);
        Play("1");
        Assert.Equal(1, Player.position.y, 3);
        // Sideways in the air at walking speed, not twice it: 13 frames, and the first counts twice.
        Player.position = new Vector3(0, 1, 0);
        Play("Jump Vertical=1", "0.2 Vertical=1");
        Assert.InRange(-Player.position.z, 0.65f, 0.75f);
        Play("1");
        CharacterController controller = Player.GetComponent<CharacterController>();
        Player.position = new Vector3(-7.5f, 2.2f, 0);
        Face(90);
        // Walking along +x from x = -7.5 for 40 frames of 0.05 seconds, the player must stay
        // grounded in every frame.
        for (int frame = 0; frame < 40; frame++)
        {
            Play("0.05 Vertical=1");
            Assert.True(controller.isGrounded, "left the ramp at " + Player.position);
        }
        Player.position = new Vector3(0, -3.9f, 15);
        // Below the level, one 0.2-second frame sends the player back to (0, 1, 0).
        Assert.Contains("at (0.00, 1.00, 0.00)", Play("0.2"));
    }

    [Fact]
    public void EscapePausesAndTheMenuResumesRestartsReturnsAndQuits()
    {
        Play("click Play");
        // Escape pauses: timeScale drops to 0, the cursor is freed, and 2 seconds leave the clock
        // at 04:59.
        Assert.Contains("clock 04:59 | prompt \"Left Click to Pick up objects\" | hint Controls | ending - | held - | shown - | pause open | cursor None shown", Play("Escape", "2"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("clock 04:59 | prompt \"Left Click to Pick up objects\" | hint Controls | ending - | held - | shown - | pause closed | cursor Locked hidden", Play("Escape"));
        // Unpaused, 2 seconds count the clock down to 04:57.
        Assert.Contains("clock 04:57", Play("2"));
        Assert.Contains("pause closed | cursor Locked hidden", Play("Escape", "click Resume"));
        // Restart reloads the level, so the clock starts again at 04:59.
        Assert.Contains("clock 04:59 | prompt \"Left Click to Pick up objects\" | hint Controls | ending - | held - | shown - | pause closed", Play("Escape", "click Restart"));
        Assert.StartsWith("title", Play("Escape", "click Menu"));
        Play("click Play", "Escape", "click Quit");
        Assert.True(Game.Quit);
    }

    [Fact]
    public void WhatFallsOntoTheKillFloorGoesBackToTheSpawnPoint()
    {
        Play("click Play");
        Assert.Equal(GameObject.Find("SpawnPoint").transform.position, Player.position);
        GameObject gem = GameObject.Find("Gem");
        // Dropped below the kill floor away from spawn, the gem is back over x = 0, z = 0 and
        // above -1 within a second.
        gem.transform.position = new Vector3(0, -8, 15);
        Play("1");
        Assert.Equal(0, gem.transform.position.x, 2);
        Assert.Equal(0, gem.transform.position.z, 2);
        Assert.True(gem.transform.position.y > -1);
    }

    [Fact]
    public void CodeMatchesFourDigitsInOrderAndAFifthOverwritesTheFirstSlot()
    {
        // A bare BombCodeInput on a new object, outside any built scene, tests the code logic
        // alone.
        BombCodeInput code = new GameObject("Bomb").AddComponent<BombCodeInput>();
        foreach (int digit in new[] { 4, 5, 3, 2 })
        {
            code.insertNewNumber(digit);
        }
        Assert.True(code.checkStatus());
        // The fifth digit lands in slot one, making 1, 5, 3, 2; the next four fill slots two,
        // three, four and one, giving 4, 5, 3, 2 again.
        code.insertNewNumber(1);
        Assert.False(code.checkStatus());
        foreach (int digit in new[] { 5, 3, 2, 4 })
        {
            code.insertNewNumber(digit);
        }
        Assert.True(code.checkStatus());
    }
}
