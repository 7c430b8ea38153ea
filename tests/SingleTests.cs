using Xunit;

// Pixels: the cue ball starts at (400, 425); a shot flies opposite the drag from press to release.
public class SingleTests
{
    public static readonly string[] Win = { "press 400 425", "release 300 425", "press 492 388", "release 500 513", "press 441 222", "release 534 93" };

    [Fact]
    public void DraggingAimsTheArrowAndLineAndTheForbiddenHalfHidesThem()
    {
        string screen = Play.Screen("single", "press 400 425", "move 300 425");
        Assert.Contains("Cue ball (0.00, 2.50), line (0.00, 2.50) to (1.00, 2.50)", screen);
        Assert.Contains("Arrow (1.00, 2.50)\n", screen);

        screen = Host.Run("move 500 425");
        Assert.Contains("Cue ball (0.00, 2.50)\n", screen);
        Assert.Contains("Arrow (1.00, 2.50), hidden", screen);
    }

    [Fact]
    public void ReleaseShootsOppositeTheDragWithHalfTheDragTimesForce()
    {
        // 25 pixels down is half a unit: a speed of 0.25 x 200 x 0.02 = 1 carries the ball 0.9 up.
        string screen = Play.Screen("single", "press 400 425", "release 400 400");
        Assert.Contains("Cue ball (0.00, 3.40)", screen);
        Assert.Contains("Shots \"1\"", screen);
        // Shots plus penalties: it came to rest without hitting a ball.
        Assert.Contains("Penalty \"Came to a halt without hitting anything. 1 shot penalty.\"", screen);
        Assert.Contains("Score \"2\"", screen);
    }

    [Theory]
    [InlineData("350 475", "Hit a yellow ball first. 1 shot penalty.", "1")]
    [InlineData("398 525", "Hit the black first before potting all the red balls. 1 shot penalty.", "1")]
    [InlineData("350 425", "", "0")]
    public void FirstContactDecidesTheFoul(string release, string penalty, string penalties)
    {
        string screen = Play.Screen("single", "press 400 425", "release " + release);
        Assert.Contains($"Penalty \"{penalty}\"", screen);
        Assert.Contains($"Penalties \"{penalties}\"", screen);
    }

    [Theory]
    [InlineData("300 425", "Red 1", "", "0")]
    [InlineData("300 525", "Yellow 1", "Potted a yellow. 2 red balls in play. 2 shot penalty.", "3")]
    [InlineData("400 325", "", "Potted the cue ball. 2 shot penalty.", "2")]
    [InlineData("300 325", "", "Chipped the cue ball off the table. 2 shot penalty.", "2")]
    public void PottingCharges(string release, string potted, string penalty, string penalties)
    {
        string screen = Play.Screen("single", "press 400 425", "release " + release);
        if (potted != "") Assert.DoesNotContain(potted + " (", screen);
        Assert.Contains($"Penalty \"{penalty}\"", screen);
        Assert.Contains($"Penalties \"{penalties}\"", screen);
        // A potted yellow comes back 0.75 s later; the cue ball goes back to its spot.
        Assert.Equal(potted.StartsWith("Yellow"), screen.Contains("YellowBall(Clone) ("));
        if (potted == "") Assert.Contains("Cue ball (0.00, 2.50)\n", screen);
    }

    [Fact]
    public void TheBlackPottedEarlyLosesAndNoShotFollows()
    {
        string screen = Play.Screen("single", "press 400 425", "release 392 625");
        Assert.Contains("Game over \"GAME OVER\"", screen);
        Assert.Contains("Penalty \"Potted the black without potting all the reds first. You lose!\"", screen);
        Assert.Contains("Red X \"X\"\n", screen);

        Host.Run("press 400 425");
        Assert.Equal(Play.Position(screen, "Cue ball"), Play.Position(Host.Run("release 400 400"), "Cue ball"));
    }

    [Fact]
    public void TheBlackPottedLastWins()
    {
        // Two reds, then the black, hit first once the reds are gone: no penalty.
        string screen = Play.Screen("single", Win);
        Assert.Contains("Game over \"YOU WIN!\"", screen);
        Assert.Contains("Score \"3\"", screen);
        Assert.Contains("Red X \"X\" hidden", screen);
    }

    [Fact]
    public void EachBallOnBallContactClicksAtRelativeSpeedOverEight()
    {
        // The cue ball leaves at 4 and meets Red 1 at about 2.5 after 1.5 units of drag.
        string screen = Play.Screen("single", "press 400 425", "release 300 425");
        Assert.InRange(float.Parse(screen.Split("Sound click volume ")[1].Split('\n')[0], System.Globalization.CultureInfo.InvariantCulture), 0.28f, 0.33f);
    }

    [Theory]
    [InlineData("single")]
    [InlineData("multi")]
    public void EscapeLoadsTheMenu(string scene)
    {
        Assert.Contains("scene menu\n", Play.Screen(scene, "key escape"));
    }
}
