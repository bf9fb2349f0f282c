/*
 * The tests feed scripted frames to Host.Main through a redirected console and check the printed
 * lines and the saved PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts with no prefs file and no
    /// saved record.
    /// </summary>
    public Tests()
    {
        PlayerPrefs.DeleteAll();
    }

    static string[] run(string input)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        Host.Main();
        // Index 0 is the best text printed after Start, and each later index is one frame.
        return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// The frame lines read "x X z Z ...", so word 1 is x and word 3 is z. The best line is
    /// skipped.
    /// </summary>
    static float[] column(string[] lines, int word) => lines.Skip(1).Select(line => float.Parse(line.Split(' ')[word])).ToArray();

    [Fact]
    public void StartShowsTheSavedRecord()
    {
        var best = run("Start\n\nWall\n").Last().Split("| ").Last();
        Assert.Equal(best, run("")[0]);
        PlayerPrefs.DeleteAll();
        run("Goal\n");
        Assert.Equal("Best: Completed", run("")[0]);
        run("Goal\nGoal\n");
        Assert.Equal("Best: Completed ( 2 )", run("")[0]);
    }

    [Fact]
    public void StartButtonRunsForwardFasterEachFrame()
    {
        // The frames are: idle, Start, idle, Start. x[0] is read before any Start, so it must
        // still be 0.
        var lines = run("\nStart\n\nStart\n");
        var x = column(lines, 1);
        Assert.Equal(0, x[0]);
        Assert.True(x[1] - x[2] > -x[1] && x[2] - x[3] > x[1] - x[2]);
        // The text between the first pair of bars must match the distance run, -x[3], to three
        // decimals.
        Assert.Equal(-x[3], float.Parse(lines[4].Split('|')[1]), 3);
    }

    [Fact]
    public void KeysSteerWhileHeldInsideTheBand()
    {
        // The expected values move z by 1.5 a frame and never below 0 or above 6.
        var z = column(run("Start D\nD\n\nA\nLeftArrow\n\nRightArrow\nRightArrow\nRightArrow\nRightArrow\nRightArrow\n"), 3);
        Assert.Equal(new float[] { 1.5f, 3, 3, 1.5f, 0, 0, 1.5f, 3, 4.5f, 6, 6 }, z);
    }

    [Fact]
    public void WallRestartsAndSavesOnlyABetterUncompletedDistance()
    {
        // lines[4] is the Wall frame, lines[6] is the second Wall after a short run, and lines[9]
        // is a Goal that follows a Wall.
        var lines = run("Start\n\n\nWall\nStart\nWall\nGoal\nWall\nGoal\n");
        var best = lines[4].Split("| ").Last();
        Assert.StartsWith("x 0 z 0 ", lines[4]);
        Assert.EndsWith("| " + best, lines[6]);
        Assert.EndsWith("|Completed| " + best, lines[9]);
        PlayerPrefs.DeleteAll();
        // A Wall after a Goal must not store a distance.
        run("Goal\nStart\n\nWall\n");
        Assert.Equal(0, PlayerPrefs.GetFloat("bestDistance"));
    }

    [Fact]
    public void GoalCountsTheStreakAndSavesTheBest()
    {
        var lines = run("Start\nGoal\nGoal\n");
        Assert.Equal("x 0 z 0 |Completed| Best: 0", lines[2]);
        Assert.Equal("x 0 z 0 |Completed ( 2 )| Best: Completed ( 2 )", lines[3]);
        Assert.Equal(2, PlayerPrefs.GetInt("bestStreak"));
    }

    [Fact]
    public void RClearsTheRecords()
    {
        Assert.EndsWith("| Best:", run("Start\n\nWall\nR\n").Last());
        Assert.Equal("Best: 0", run("")[0]);
    }

    [Fact]
    public void EscapeEndsTheProgram()
    {
        // The output is the best line plus the Escape frame. The two empty lines after it are
        // never read.
        Assert.Equal(2, run("Escape\n\n\n").Length);
    }
}
