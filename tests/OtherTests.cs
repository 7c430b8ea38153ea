/*
 * Checks the menu's banner and music, the table edge and the flight body through the host's
 * printed screen.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class OtherTests
{
    [Fact]
    public void TheBannerSlides440UnitsLeftOverFiveSecondsThenStartsAgain()
    {
        // The scene's start ran two frames: 2.46 s on, the game time is 2.5 s.
        Assert.Contains("Banner (180.00, 500.00)", Play.Screen("menu", "wait 2.46"));
        // 130 more frames reach 5.10 s, 0.10 s past the restart at x 400: 400 - 440 × 0.10 / 5 =
        // 391.2.
        Assert.Contains("Banner (391.20, 500.00)", Host.Run("wait 2.6"));
    }

    [Fact]
    public void OneMusicManagerLastsAcrossSceneLoadsAndPlays()
    {
        Assert.Contains("Music playing music", Play.Screen("menu", "scene single"));
        // Loading the menu again builds a second Music object, yet only one such line may be
        // printed.
        Assert.Single(Regex.Matches(Host.Run("scene menu"), "^Music playing music$", RegexOptions.Multiline));
    }

    [Fact]
    public void TheTableEdgeIsACircleFromTheTopClockwiseRebuiltWithItsRadius()
    {
        Assert.Contains("Table 33 points from (0.00, 5.00)", Play.Screen("single"));
        Object.FindObjectOfType<CircleEdgeCollider2D>().Radius = 3;
        // wait 0.02 runs exactly one frame.
        Assert.Contains("Table 33 points from (0.00, 3.00)", Host.Run("wait 0.02"));
        Vector2 second = Object.FindObjectOfType<EdgeCollider2D>().points[1];
        Assert.True(second.x > 0 && second.y < 3);
    }

    [Theory]
    [InlineData("w", 0, 1)]
    [InlineData("a", -1, 0)]
    [InlineData("s", 0, -1)]
    [InlineData("d", 1, 0)]
    public void TestFlightPushesItsBodyWhileAKeyIsHeld(string key, int right, int up)
    {
        // 50 frames hold the key for 1 s.
        float[] position = Play.Position(Play.Screen("flight", $"key {key} 50"), "Body");
        Assert.Equal(right, System.Math.Sign(position[0]));
        Assert.Equal(up, System.Math.Sign(position[1]));
    }
}
