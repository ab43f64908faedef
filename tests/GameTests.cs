/*
 * Runs Program.Main on scripted input and checks the printed frame reports. The engine's static
 * scene outlives Main, so a test can keep calling Program.Frame afterwards, and the single
 * StringWriter collects every line, sounds included.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    readonly System.IO.StringWriter output = new();

    string Run(params string[] lines)
    {
        System.Console.SetOut(output);
        System.Console.SetIn(new System.IO.StringReader(string.Join("\n", lines)));
        Program.Main();
        return output.ToString();
    }

    [Fact]
    public void SteeringIsFollowedAndHazardsComeAndGo()
    {
        // The play line comes first, and every later line is a frame with both axes at 1.
        var lines = Run(["play", .. Enumerable.Repeat("1 1", 500)]).Split('\n');
        Assert.StartsWith("level x=0.69 y=0.69 tilt=60 camera=0.59", lines[51]);
        var p = Engine.Find<Player>();
        Assert.All([p.walls, p.spawner], t => Assert.Equal(p.transform.position.x, t.position.x));
        Assert.NotEmpty(Engine.Live<Hazard>());
        // Spawned every third frame, the count repeats once it has levelled off.
        Assert.Equal(lines[300][^2..], lines[501][^2..]);
    }

    [Fact]
    public void CreditsToggleThenPlayAndTheThirdHitReturnsToTheMenu()
    {
        Assert.StartsWith("sound bubble\nmenu credits=True\nsound bubble\nmenu credits=False\nsound bubble\nlevel ", Run("credits", "credits", "play"));
        string Hit()
        {
            // Places a copy of a hazard template at the origin, where the turtle was built, so
            // that the next frame can register a hit.
            Object.Instantiate(Engine.Find<Spawner>().hazards[1], default, default, null);
            return Program.Frame("0 0");
        }
        Assert.Contains("sprite=turt2Life flash=True", Hit());
        Assert.Contains("flash=False", Enumerable.Repeat("0 0", 9).Select(Program.Frame).ToArray()[^1]);
        Assert.Contains("sprite=turt1Life flash=True", Hit());
        Assert.Equal("menu credits=False", Hit());
        Assert.EndsWith("sound hit\nsound hit\nsound death\n", output.ToString());
    }
}
