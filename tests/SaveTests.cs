/*
 * Checks that saved progress survives a restart and that Reset Save clears it, and that when
 * signed in the zeroed score replaces a better cloud score. It also checks that energy points
 * spawn every five to ten obstacles and how achievement steps pay points. A second InGame call
 * inside a test acts as a restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    [Fact]
    public void TheSaveLastsAcrossStartsAndResetSaveMakesANewOne()
    {
        InGame();
        State.energyPoints = 30;
        SaveManager.Instance.Save();
        Assert.Contains("\"save\"", File.ReadAllText(Path.Combine(data, "prefs.json")));
        // Restarting, so the 30 can only come back from the save written above.
        InGame();
        Assert.Equal(30, State.energyPoints);
        Run("click Pause Button", "click Pause Settings", "click Reset Save");
        Assert.False(PlayerPrefs.HasKey("save"));
        Assert.Contains("No save file found", InGame());
        Assert.Equal(0, State.energyPoints);

        // Signed in, with a better score in the cloud: the reset save is kept and goes up.
        State.energyPoints = 120;
        Run("tap");
        GameManagerScript.Instance.myScore = 5;
        Run("wait 2");
        Assert.EndsWith("|5", Cloud());
        Run("click Settings", "click Reset Save");
        InGame("tap", "wait 2");
        Assert.Equal(0, State.energyPoints);
        Assert.Equal("Best Score: 0", GameManagerScript.Instance.bestScoreGUI.text);
        Assert.EndsWith("|0", Cloud());
    }

    [Fact]
    public void AnEnergyPointSpawnsAfterFiveToTenObstacles()
    {
        InGame();
        GameManagerScript game = GameManagerScript.Instance;
        int obstacles = 0;
        // Spawns obstacles one at a time until the first energy point appears, counting them.
        while (GameObject.Find("Energy Point(Clone)") == null)
        {
            game.ObstacleSpawner();
            obstacles++;
        }
        Assert.InRange(obstacles, 5, 10);
        Assert.Equal(0, game.i);
    }

    [Fact]
    public void StepsAddUpOrOnlyRiseAndTheirPointsComeOnceAtTheTotal()
    {
        InGame();
        // True adds steps (2 + 3 = 5); false keeps only a higher count, so 3 after 4 leaves 4.
        GooglePlayScript.SetCurrentSteps("a", 2, true);
        GooglePlayScript.SetCurrentSteps("a", 3, true);
        Assert.Equal(5, GooglePlayScript.GetCurrentSteps("a"));
        GooglePlayScript.SetCurrentSteps("b", 4, false);
        GooglePlayScript.SetCurrentSteps("b", 3, false);
        Assert.Equal(4, GooglePlayScript.GetCurrentSteps("b"));

        // A total of 6 above the 5 steps pays nothing; a total of 5 pays the 10 points.
        GooglePlayScript.AddEnergyPoints("a", 0, 10, 6);
        Assert.Equal(0, State.energyPoints);
        GooglePlayScript.AddEnergyPoints("a", 0, 10, 5);
        Assert.Equal(10, State.energyPoints);
        // Once the total is reached, a further step pays nothing and the count stays at 5.
        GooglePlayScript.IncrementAchievement("a", 1, 10, 5);
        Assert.Equal(10, State.energyPoints);
        Assert.Equal(5, GooglePlayScript.GetCurrentSteps("a"));
    }
}
