using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    // Starts the scene, runs the host's commands and returns the last screen.
    public static string Screen(string scene, params string[] commands) =>
        commands.Aggregate(Host.Start(scene), (screen, command) => Host.Run(command));

    public static float[] Position(string screen, string name)
    {
        Match match = Regex.Match(screen, "^" + Regex.Escape(name) + @" \((-?[\d.]+), (-?[\d.]+)\)", RegexOptions.Multiline);
        Assert.True(match.Success, name + " is not on the screen");
        return new[] { float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture) };
    }
}
