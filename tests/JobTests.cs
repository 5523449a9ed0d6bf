/*
 * Plays the game's jobs through Player.Do as typed commands and checks the text replies, the
 * sounds printed to the console and the engine's objects. Level opens the start menu, clicks Play
 * and waits for the level. Each later command adds its frames, so the times in the checks add up
 * from there. Player, Engine and PlayerPrefs keep static state across tests, so parallel runs are
 * turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each of the game's jobs played through example/'s scenes, as a player types it.
public class JobTests
{
    /// <summary>
    /// Gets the console once Level redirects it, so each sound shows as a line "object plays clip".
    /// </summary>
    readonly StringWriter heard = new StringWriter();

    string Play(params string[] lines) => string.Concat(lines.Select(Player.Do));

    // The level opens at about 0.1 s after these.
    string Level(params string[] lines)
    {
        Console.SetOut(heard);
        Player.Open();
        return Play(new[] { "click Play", "wait 2.1" }.Concat(lines).ToArray());
    }

    /// <summary>
    /// Tests never call Main, so Exit only raises quitting, which this handler records and then
    /// detaches.
    /// </summary>
    static bool Quits(string button)
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Player.Do("click " + button);
        Application.quitting -= onQuit;
        return quit;
    }

    [Fact]
    public void StartMenuOpensTheLevelTwoSecondsAfterPlay()
    {
        Player.Open();
        PlayerPrefs.SetInt("NewGame", 0);
        Assert.Contains("scene StartMenu\non screen: Play Load Exit\n", Play("look"));
        Assert.Contains("scene StartMenu\non screen: Loading Exit\n", Play("click Play", "wait 1.9", "look"));
        Assert.Equal(1, PlayerPrefs.GetInt("NewGame"));
        Assert.Contains("scene Game", Play("wait 0.2", "look"));
        Player.Open();
        Assert.True(Quits("Exit"));
    }

    [Fact]
    public void RoundCountsDownThenBlowsAndIsWon()
    {
        // Four seconds in, the screens still cover the bar and input is blocked; 0.2 s on they are
        // gone and the clock reads 00:29.
        Assert.Contains("on screen: TimerBox Bar Screens\n", Level("wait 3.8", "look"));
        Assert.True(GameManager.instance.Block);
        Assert.Matches(@"on screen: TimerBox Bar\ntimer 00:29\.\d\d\n", Play("wait 0.2", "look"));
        Assert.False(GameManager.instance.Block);
        Assert.Contains("on screen: Bar\n", Play("wait 30", "look"));
        Assert.True(GameManager.instance.wind.activeInHierarchy);
        Assert.Contains("on screen: Bar Screens Win MainMenu PlayAgain Exit\nstock", Play("wait 3", "look"));
        Play("wait 1");
        Assert.Single(Regex.Matches(heard.ToString(), "story plays endGood\nwolf plays wolfWin"));
    }

    [Fact]
    public void EndScreenButtonsPlayAgainGoToTheMenuAndQuit()
    {
        Level("wait 37.2");
        Assert.Contains("scene Game\non screen: TimerBox Bar Screens\n", Play("click PlayAgain", "look"));
        Play("wait 37.2");
        Assert.True(Quits("Exit"));
        Assert.Contains("scene StartMenu", Play("click MainMenu", "wait 0.1", "look"));
    }

    [Fact]
    public void BuildingTakesTurnsAndGivesBack()
    {
        Assert.Contains("stock: twig 10 wood 5 bigWood 3 rock 5 bigRock 3 brick 2 hay 10\n", Level("wait 4", "look"));
        // Two one-frame turns give 14 degrees, so 7 per frame, and the placed wood leaves 4.
        Assert.Contains("wood 4 bigWood 3 rock 5 bigRock 3 brick 2 hay 10\npigs left 3\nwood at 1.00 -4.50, turned 14 degrees\n",
            Play("move 0 -4", "press wood", "move 1 -4.5", "turn 1", "turn 1", "look"));
        // The third brick press finds the stock at 0 and adds nothing, so two bricks stand.
        string look = Play("release", "move 0 0", "press brick", "release", "move 3 0", "press brick", "release", "press brick", "release", "look");
        Assert.Contains("wood 5 bigWood 3 rock 5 bigRock 3 brick 0", look);
        Assert.Equal(2, Regex.Matches(look, "brick at").Count);
        Assert.DoesNotContain("wood at", look);
    }

    [Fact]
    public void PlacedElementFallsRestsAndCanBePickedUp()
    {
        // Wood 0.4 high rests on the ground's top at -3, so its centre ends at -3 + 0.2 = -2.8.
        Assert.Contains("wood at -1.00 -2.80", Level("wait 4", "move -1 0", "press wood", "release", "wait 1", "look"));
        Assert.Contains("wood at 1.00 1.00", Play("move 2 0", "press brick", "release", "move -1 -2.8", "press", "move 1 1", "look"));
        Assert.Matches("wood 5 .* brick 1", Play("move 1 -4", "release", "look"));
    }

    [Fact]
    public void PigDiesOnlyWhenStruckFast()
    {
        // The pig at 5 tops out at -2, so a 0.8 rock rests at -1.6; dropped from -1.58 it barely
        // falls and the pig lives.
        Assert.Contains("pigs left 3", Level("wait 4", "move 5 -1.58", "press rock", "release", "wait 0.5", "look"));
        Assert.Contains("pigs left 2", Play("move 3 0", "press rock", "release", "wait 1", "look"));
        Assert.Single(Regex.Matches(heard.ToString(), "pigs plays pigsDie"));
        // The template is inactive, so only a spawned copy counts.
        bool exploding() => Object.FindObjectsOfType<Transform>().Any(t => t.gameObject.name == "explosion");
        Assert.True(exploding());
        Play("wait 1");
        Assert.False(exploding());
    }

    [Fact]
    public void LastPigDeathEndsTheRoundAtOnce()
    {
        Assert.Contains("on screen: TimerBox Bar Screens GameOver MainMenu PlayAgain Exit\n", Level("wait 4",
            "move 3 0", "press rock", "release", "move 7 0", "press rock", "release", "move 5 0", "press rock", "release", "wait 1", "look"));
        Assert.True(GameManager.instance.Block);
        Assert.Contains("story plays endBad\nwolf plays wolfWin", heard.ToString());
    }

    [Fact]
    public void WindPushesRightOnlyInsideItsArea()
    {
        Assert.Contains("rock at -6.00", Level("wait 4", "move -8 -2", "press rock", "release", "move -6 -2", "press rock", "release", "wait 29.8", "look"));
        var rock = Object.FindObjectsOfType<Rigidbody2D>().Last();
        Play("wait 0.7");
        Object.Destroy(Object.FindObjectsOfType<Rigidbody2D>()[0].gameObject);
        Assert.True(rock.velocity.x > 0);
        Play("wait 1");
        float left = rock.velocity.x;
        // The wind ends at x -3, so past -3 + 0.4 = -2.6 the rock is clear of it and its x speed
        // holds.
        Assert.True(rock.transform.position.x > -2.6f);
        Play("wait 0.1");
        Assert.Equal(left, rock.velocity.x);
    }

    [Fact]
    public void SoundsFollowTheRound()
    {
        Level("wait 34.5");
        // Each line reads "object plays clip", so word 2 is the clip.
        var clips = heard.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.Split(' ')[2]);
        Assert.Equal("begin pigsHurry pigsHurry wolfWin pigsHurry pigsHurry pigsHurry pigsHurry pigsHurry breathIn breathOut pigsHurry",
            string.Join(" ", clips));
    }

    [Fact]
    public void MusicObjectOutlivesTheLevelAndStaysSingle()
    {
        Level();
        // Each menu load builds a new Music object, so this checks that the first one survives and
        // no second remains.
        var music = Object.FindObjectsOfType<DontDestroy>().Single();
        Assert.Contains("scene StartMenu", Play("wait 37.2", "click MainMenu", "wait 0.1", "look"));
        Assert.Same(music, Object.FindObjectsOfType<DontDestroy>().Single());
    }

    [Fact]
    public void TimerShowsTimeLeftThenZero()
    {
        var timer = new Timer();
        timer.BeginTimer(61.5f);
        Engine.Run(1);
        // 61.5 - 1 leaves 60.5 s, read as 01:00.50, or .49 from float error over 50 steps of 0.02.
        Assert.Matches(@"^01:00\.(49|50)$", timer.GetTime());
        Engine.Run(61);
        Assert.True(timer.IsTime());
        Assert.Equal("00:00.00", timer.GetTime());
    }
}
