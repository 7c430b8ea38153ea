/*
 * Plays shots on the two-player table through the host and reads the labels, chevrons and balls
 * from the printed screen; every shot presses on 400 425, the cue ball's own point (0, 2.5).
 */
using Xunit;

// Player 1 plays red and starts; the shots are SingleTests' on the same table.
public class MultiTests
{
    [Fact]
    public void TheTurnPassesWhenTheCueBallComesToRest()
    {
        string screen = Play.Screen("multi", "press 400 425", "release 350 425");
        Assert.Contains("Player 1 chevron hidden", screen);
        Assert.Contains("Player 2 chevron shown", screen);
        // A disabled Text is printed with " hidden" after its text, so player 2 earned no extra
        // shot.
        Assert.Contains("Player 2 two shots \"x2\" hidden", screen);
    }

    [Fact]
    public void PottingYourOwnColourKeepsTheTurn()
    {
        string screen = Play.Screen("multi", "press 400 425", "release 300 425");
        // Any ball with its MeshRenderer prints a position, even when hidden, so here Red 1 has
        // left the scene or lost that part.
        Assert.DoesNotContain("Red 1 (", screen);
        Assert.Contains("Penalty \"\"", screen);
        Assert.Contains("Player 1 chevron shown", screen);
    }

    [Theory]
    [InlineData("350 475", "Hit a yellow ball first. 2 shots.")]
    // Hits a yellow first, then pots Red 2: the foul still passes the turn.
    [InlineData("296 617", "Hit a yellow ball first. 2 shots.")]
    [InlineData("398 525", "Hit the black first. 2 shots.")]
    [InlineData("400 400", "Came to a halt without hitting anything. 2 shots.")]
    [InlineData("400 325", "Potted the cue ball. 2 shots.")]
    [InlineData("300 325", "Chipped the cue ball off the table. 2 shots.")]
    public void AFoulGivesTheOpponentTwoShots(string release, string penalty)
    {
        string screen = Play.Screen("multi", "press 400 425", "release " + release);
        Assert.Contains($"Penalty \"{penalty}\"", screen);
        Assert.Contains("Player 2 chevron shown", screen);
        // The newline right after "x2" rules out the hidden suffix, so the label is shown.
        Assert.Contains("Player 2 two shots \"x2\"\n", screen);

        if (!penalty.StartsWith("Potted")) return;
        // Player 2, back at the start, pots player 1's red.
        screen = Play.Screen("multi", "press 400 425", "release " + release, "press 400 425", "release 300 425");
        Assert.Contains("Penalty \"Potted the opponent's ball. 2 shots.\"", screen);
        Assert.Contains("Player 1 chevron shown", screen);
        Assert.Contains("Player 1 two shots \"x2\"\n", screen);
    }

    [Fact]
    public void TheBlackEndsTheGame()
    {
        string screen = Play.Screen("multi", "press 400 425", "release 392 625");
        Assert.Contains("Game over \"PLAYER 2 WINS!\"", screen);
        Assert.Contains("Player 1 chevron hidden", screen);
        Assert.Contains("Player 2 chevron hidden", screen);
        Host.Run("press 400 425");
        // After game over, a new shot must leave the cue ball where the earlier screen printed it.
        Assert.Equal(Play.Position(screen, "Cue ball"), Play.Position(Host.Run("release 400 400"), "Cue ball"));

        // The same commands as SingleTests.Win, played on the two-player table.
        Assert.Contains("Game over \"PLAYER 1 WINS!\"", Play.Screen("multi", SingleTests.Win));
    }
}
