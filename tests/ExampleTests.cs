/*
 * Feeds the example program a scripted run of pause, wait, tap and quit commands, then checks its
 * printed status lines: the three holes, points, coins, misses against the limit, level and run
 * state.
 */
using System;
using System.IO;
using Xunit;

/// <summary>The start: example/ plays Whack_Scene from typed commands.</summary>
public class ExampleTests : GameTest
{
    [Fact]
    public void ExamplePlaysARoundFromStartToGameOver()
    {
        var output = new StringWriter();
        Program.Run(new StringReader("pause\nwait 1\npause\nwait 2\npause\ntap 1\nwait 1\npause\ntap 1\ntap 2\ntap 3\nwait 15\nquit\nwait 1\n"), output);
        var lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(13, lines.Length);
        Assert.Equal("holes [. . .] points 0 coins 2000 misses 0/1 level 0 paused", lines[1]);
        Assert.EndsWith("running", lines[3]);
        Assert.StartsWith("holes [M M M] points 0 ", lines[4]);
        Assert.Equal("holes [M M M] points 0 coins 2000 misses 0/1 level 0 paused", lines[5]);
        Assert.Equal(lines[5], lines[6]);
        // Tapping a hole showing M gives 10 points and 1 coin, so three taps take points from 0 to
        // 30 and coins from 2000 to 2003.
        Assert.StartsWith("holes [. M M] points 10 coins 2001 ", lines[9]);
        Assert.Equal("holes [. . .] points 30 coins 2003 misses 0/1 level 0 running", lines[11]);
        Assert.EndsWith("misses 2/1 level 0 paused | end score 30 best 30 total 30", lines[12]);
    }
}
