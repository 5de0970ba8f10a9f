/*
 * Plays the game through Engine as a user would, one input line at a time, and checks the screen
 * text that comes back. Level sets PlaneController.firstgo, loads a build index and runs one
 * frame. Play feeds lines to Engine.Play, so a key or command is one frame and a bare number is
 * that many frames of 0.1 s. Most assertions match slices of Screen's " | "-joined output, so they
 * depend on the order of objects in the scene.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Drives the scenes and frames of example/ as a player would; the scripts' statics live across tests, so every
// test here runs one at a time and sets the statics it relies on.
public class GameTests
{
    static String Level (int index, bool firstgo)
    {
        // Set before Load so the scene's scripts see it from Awake on; true means the plane starts
        // with the countdown.
        PlaneController.firstgo = firstgo;
        Engine.Load(index);
        // The first frame runs Start, Update and OnGUI, so the returned screen already shows the
        // scene's texts.
        Engine.Frame();
        return Engine.Screen();
    }

    static String Play (params String[] lines)
    {
        foreach (String line in lines) Engine.Play(line);
        return Engine.Screen();
    }

    static GameObject One (String name)
    {
        // Single throws when no object or more than one has the name, so each use also checks
        // there is exactly one.
        return Engine.Named(name).Single();
    }

    [Fact]
    public void PlayNowStoresEachPlayerWithScoreZeroAndLoadsTheMenu ()
    {
        // Without this, rows from earlier runs would stay in the table and the exact two-row check
        // at the end would fail.
        File.Delete("game.db");
        Level(0, true);
        Assert.StartsWith("scene 1 |", Play("type O'Neil", "click PLAY NOW"));
        Level(0, true);
        // Sixty characters are typed, and the assertion below expects the stored name cut to the
        // first 50.
        Play("type " + new String('b', 60), "click PLAY NOW");
        Assert.Equal(new String('b', 50), DetailsController.username);
        dbAccess db = new dbAccess();
        db.OpenDB("game.db");
        ArrayList rows = db.ReadFullTable("players");
        db.CloseDB();
        // Both players come back in insert order with score 0, and the apostrophe in the first
        // name is kept as typed.
        Assert.Equal(new[] { "O'Neil 0", DetailsController.username + " 0" }, rows.Cast<ArrayList>().Select(r => r[0] + " " + r[1]));
    }

    [Fact]
    public void MenuGreetsThePlayerOrAStranger ()
    {
        DetailsController.username = "Ann";
        Assert.Contains("| Welcome to game Ann", Level(1, true));
        // This value is checked to greet a stranger rather than be shown as a name.
        DetailsController.username = "Enter your name";
        Assert.Contains("| Welcome to game stranger", Level(1, true));
    }

    [Fact]
    public void MenuPlayLoadsLevelOne ()
    {
        Level(1, true);
        Assert.StartsWith("scene 2 |", Play("mouse Play"));
    }

    [Fact]
    public void MenuQuitQuits ()
    {
        Level(1, true);
        Play("mouse Quit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void CountdownRunsHalfASecondApartAndPauseStopsThePlaneAndPropeller ()
    {
        Level(2, true);
        // Five frames after e, the countdown shows nothing yet, and the plane sits unmoved with
        // all 3 targets of level index 2 and full fuel.
        String counting = Play("e", "4");
        Assert.DoesNotContain("Ready", counting);
        Assert.Contains("| Plane (-1678, 50, -2130) | Targets: 3/3 | Fuel: 100% |", counting);
        // One more frame brings Ready; each following five frames (0.5 s) brings the next word,
        // and Go! is gone five frames later.
        Assert.Contains("| Ready |", Play("1"));
        Assert.Contains("| Set |", Play("5"));
        Assert.Contains("| Go! |", Play("5"));
        Assert.DoesNotContain("Go!", Play("5"));
        Assert.False(PlaneController.firstgo);
        float spun = One("Propeller").transform.rotation.y;
        Assert.True(spun > 0);
        Assert.Contains("| Game Paused | Press e to continue |", Play("e"));
        // While paused, the propeller's rotation stays fixed and two later screens are identical.
        String paused = Play("3");
        Assert.Equal(spun, One("Propeller").transform.rotation.y);
        Assert.Equal(paused, Play("1"));
        Assert.DoesNotContain("Paused", Play("e"));
        Assert.True(One("Propeller").transform.rotation.y > spun);
        Level(2, true);
        Assert.Contains("| Game Paused | Press e to continue |", Play("e", "5", "e", "15", "e", "10"));
    }

    [Fact]
    public void ArrowsMoveThePlaneWhichSinksAndBurnsFuel ()
    {
        Level(2, false);
        Assert.Contains("| Plane (-1678, 50, -2130) |", Play("e"));
        // One frame of left moves x from -1678 to -1680.5, drops y from 50 to 49.2 and burns fuel
        // to 99.8%.
        Assert.Contains("| Plane (-1680.5, 49.2, -2130) | Targets: 3/3 | Fuel: 99.8% |", Play("left"));
        // Right puts x back at -1678, up moves z by -0.5, and y keeps falling to 48.2.
        Assert.Contains("| Plane (-1678, 48.2, -2130.5) |", Play("right", "up"));
        Play("z");
        Assert.True(One("Plane").transform.rotation.z < 0);
    }

    [Fact]
    public void FuelTurnsRedBelowTenAndLosesAtZero ()
    {
        Level(2, false);
        Play("e");
        // Set just above ten so that the next frame stays uncoloured and the one after turns red;
        // 110 further frames empty the tank.
        PlaneController.PC.fuel = 10.15f;
        Assert.DoesNotContain("(red)", Play("1"));
        Assert.Contains("% (red) |", Play("1"));
        Assert.Contains("| You Lost! | You wasted all your fuel! |", Play("110"));
    }

    [Fact]
    public void SpaceDropsABombThatIsPushedDownAndGoesOnAnyCollision ()
    {
        Level(2, false);
        Play("space", "2");
        GameObject bomb = One("Bomb");
        Assert.Equal("bomb", bomb.tag);
        Assert.Equal(One("Plane").transform.position, bomb.transform.position);
        // The bomb starts at the plane's position and has been given a downward force of 4000.
        Assert.Equal(-4000, bomb.GetComponent<Rigidbody>().force.y);
        Engine.Collide(bomb, One("Runway"));
        Assert.Empty(Engine.Named("Bomb"));
    }

    [Fact]
    public void GeneratorSpawnsItsCountInTheFieldAndHandsItOn ()
    {
        // Index 3 gives generator.target 4, so four targets spawn, each inside the x and z ranges
        // below at height 60.
        Assert.Contains("| Targets: 4/4 |", Level(3, false));
        TargetGenerator generator = One("Targets").GetComponent<TargetGenerator>();
        Assert.Equal(4, TargetGenerator.targetNumber);
        Assert.Equal(Engine.Named("Target"), generator.targets.Cast<GameObject>());
        foreach (GameObject target in Engine.Named("Target"))
        {
            Vector3 p = target.transform.position;
            Assert.InRange(p.x, -2196, -952);
            Assert.InRange(p.z, -2285, -859);
            Assert.Equal(60, p.y);
        }
    }

    [Fact]
    public void BombMarksATargetOnceAndOnlyABombCounts ()
    {
        Level(2, false);
        // hit 1 collides the first Target with the last Bomb: the count drops to 2/3, that target
        // turns marked and the bomb is gone.
        String hit = Play("e", "space", "hit 1");
        Assert.Contains("| Targets: 2/3 |", hit);
        Assert.Contains("| Target 1 marked | Target 2 plain |", hit);
        Assert.DoesNotContain("Bomb", hit);
        // A second bomb on a target already marked leaves the count unchanged.
        Assert.Contains("| Targets: 2/3 |", Play("space", "hit 1"));
        // A collision with anything but a bomb leaves the target plain and the count as it was.
        Engine.Collide(Engine.Named("Target")[1], One("Runway"));
        String after = Play("1");
        Assert.Contains("| Targets: 2/3 |", after);
        Assert.Contains("| Runway plain | Target 1 marked | Target 2 plain |", after);
    }

    [Fact]
    public void LastTargetWinsWithAScoreAndNextLevelOnlyOnLevelOne ()
    {
        Level(2, false);
        String won = Play("e", "space", "hit 1", "space", "hit 2", "space", "hit 3");
        // Three hits on index 2 give 297 and four hits on index 3 give 396, which is 99 per target
        // in both runs.
        Assert.Contains("| You Won! | Your final score is 297 |", won);
        Assert.EndsWith("| [Next level] | [Go to Menu]", won);
        Assert.StartsWith("scene 3 | Plane (-1678, 50, -2130) | Targets: 4/4 |", Play("click Next level"));
        won = Play("e", "space", "hit 1", "space", "hit 2", "space", "hit 3", "space", "hit 4");
        Assert.EndsWith("| You Won! | Your final score is 396 | Runway plain | Target 1 marked | Target 2 marked | Target 3 marked | Target 4 marked | [Go to Menu]", won);
        Assert.StartsWith("scene 1 |", Play("click Go to Menu"));
    }

    [Fact]
    public void CrashLosesOnlyInFlightAndRestartReloadsTheLevel ()
    {
        String before = Level(3, false);
        // Before take-off, a crash changes nothing on screen.
        Assert.Equal(before, Play("crash"));
        String crashed = Play("e", "crash");
        Assert.Contains("| You Lost! | You crashed! |", crashed);
        Assert.EndsWith("| Explosion | [Restart] | [Go to Menu]", crashed);
        // Restart gives back exactly the screen the level first showed.
        Assert.Equal(before, Play("click Restart"));
        Play("e", "crash");
        Assert.StartsWith("scene 1 |", Play("click Go to Menu"));
    }

    [Fact]
    public void RunwayIsMarkedWhileThePlaneIsOutsideIt ()
    {
        Level(2, false);
        // One frame of left keeps the runway plain, the second marks it, and right turns it plain
        // again.
        Assert.Contains("| Runway plain |", Play("e", "left"));
        Assert.Contains("| Runway marked |", Play("left"));
        Assert.Contains("| Runway plain |", Play("right"));
    }
}
