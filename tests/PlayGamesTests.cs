/*
 * Checks sign-in, cloud saves, achievements and shop rewards as the game uses Google Play Games,
 * with the PLAY_GAMES_DECLINE environment variable making sign-in fail, playgames.json in the data
 * folder holding the cloud side and prefs.json the device's own data. Deleting or restoring
 * prefs.json between launches plays a new or an earlier device against the same cloud save, and
 * Cloud() decodes that save so its ending best score can be compared.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayGamesTests : GameTest
{
    /// <summary>
    /// The Google button's alpha tells signed in (below 1) from signed out (exactly 1).
    /// </summary>
    static float GoogleButtonAlpha { get { return Find<GooglePlayScript>("GameManager").gButton.GetComponent<Image>().color.a; } }

    [Fact]
    public void SignInAtStartSignOutAndSignInAgainFromThePanel()
    {
        Assert.Contains("CONNECTED", InGame());
        Assert.True(GoogleButtonAlpha < 1);
        Run("click Pause Button", "click Pause Settings", "click Sign Out", "click Close Settings", "click Resume", "tap", "wait 2");
        Assert.Equal(1, GoogleButtonAlpha);
        Assert.DoesNotContain("Play Games achievements", Run("click Achievements"));
        // Signed out, Achievements lists nothing and the Sign In panel is present; signing in
        // there closes it and brings the lists back.
        Assert.NotNull(GameObject.Find("Panel Sign In"));
        Assert.Contains("CONNECTED", Run("click Sign In"));
        Assert.Null(GameObject.Find("Panel Sign In"));
        Assert.True(GoogleButtonAlpha < 1);
        Assert.Contains("Play Games achievements:", Run("click Achievements"));
        Assert.Contains("<LEADERBOARD_BEST_SCORE_ID>: best score 0", Run("click Leaderboard"));
    }

    [Fact]
    public void DecliningKeepsTheSaveLocalAndTheGamePlaysOn()
    {
        // Sign-in is declined and prints NOPE; the game still plays and saves locally, and no
        // playgames.json is written.
        Environment.SetEnvironmentVariable("PLAY_GAMES_DECLINE", "1");
        Assert.Contains("NOPE", InGame("tap"));
        Assert.Equal(1, GoogleButtonAlpha);
        GameManagerScript.Instance.myScore = 2;
        Run("wait 2");
        Assert.Equal("Best Score: 2", TextOf("Best Score"));
        Assert.Contains("<string>1</string>", PlayerPrefs.GetString("save"));
        Assert.False(File.Exists(Path.Combine(data, "playgames.json")));
    }

    [Fact]
    public void ADeviceTakesTheBetterCloudSaveAndABetterLocalOneGoesUp()
    {
        InGame("tap");
        State.energyPoints = 42;
        GameManagerScript.Instance.myScore = 4;
        Run("wait 2");
        // The best score of 4 goes up with the game over, so the cloud save's data ends in |4.
        Assert.EndsWith("|4", Cloud());

        string prefs = Path.Combine(data, "prefs.json");
        string firstDevice = File.ReadAllText(prefs);
        File.Delete(prefs);
        // Without prefs.json the next launch acts as a new device: it loads the cloud save and
        // shows its score of 4 and 42 energy points.
        Assert.Contains("Last Cloud Save Load Succeed!", InGame("wait 0.1"));
        Assert.Equal("Best Score: 4", GameManagerScript.Instance.bestScoreGUI.text);
        Assert.Equal("Energy Points: 42", GameManagerScript.Instance.epPauseText.text);

        PlayerPrefs.SetInt("currentBestScore", 9);
        InGame();
        // A local best of 9, above the cloud's 4, is uploaded at the next start.
        Assert.EndsWith("|9", Cloud());

        // The first device, which played here before, takes the better cloud save too.
        File.WriteAllText(prefs, firstDevice);
        InGame("tap", "wait 2");
        // After a game the earlier device shows the cloud's 9 rather than its own 4, and the cloud
        // keeps 9.
        Assert.Equal("Best Score: 9", GameManagerScript.Instance.bestScoreGUI.text);
        Assert.EndsWith("|9", Cloud());
    }

    [Fact]
    public void AFirstSignInKeepsABetterLocalSave()
    {
        InGame("tap");
        GameManagerScript.Instance.myScore = 2;
        Run("wait 2");
        // A signed-in game puts a best of 2 in the cloud, then the device's own data is removed.
        File.Delete(Path.Combine(data, "prefs.json"));
        Environment.SetEnvironmentVariable("PLAY_GAMES_DECLINE", "1");
        InGame("tap");
        GameManagerScript.Instance.myScore = 5;
        State.energyPoints = 7;
        // A declined session then reaches a best of 5 and 7 energy points, kept only on the
        // device.
        Run("wait 2");
        Environment.SetEnvironmentVariable("PLAY_GAMES_DECLINE", null);
        string output = InGame();
        // Signing in again keeps the better local save instead of loading the cloud's.
        Assert.Contains("There is no Save in Cloud", output);
        Assert.DoesNotContain("Last Cloud Save Load Succeed!", output);
        // Seven, and five for the best-score-5 achievement of the local game.
        Assert.Equal(12, State.energyPoints);
        Assert.Equal(5, PlayerPrefs.GetInt("currentBestScore"));
    }

    [Fact]
    public void TheFifthGameOverRewardsOnce()
    {
        InGame();
        for (int game = 1; game <= 6; game++)
        {
            Run("tap", "wait 2");
            // Energy points stay 0 through four games, become 5 at the fifth game over and stay 5
            // at the sixth.
            Assert.Equal(game < 5 ? 0 : 5, State.energyPoints);
            Run("click Restart", "wait 0.3");
        }
    }

    [Fact]
    public void AllSkinsAndAllBackgroundsUnlockTheBonusSkins()
    {
        InGame("click Pause Button", "click Pause Shop");
        State.energyPoints = 2000;
        // Each skin is bought and checked in turn until the first bonus skin unlocks.
        for (int skin = 1; skin <= 9; skin++) Run("click Skin " + skin, "click Button Check Skins");
        Assert.True(State.bonusSkinUnlocked);
        // 775 for the skins, then 5 for the first and 100 for all.
        Assert.Equal(1330, State.energyPoints);
        for (int background = 1; background <= 4; background++) Run("click Background " + background, "click Button Check Backgrounds");
        Assert.True(State.secondBonusSkinUnlocked);
        // The four backgrounds with their checks leave 745, a net 585 below 1330, and unlock the
        // second bonus skin.
        Assert.Equal(745, State.energyPoints);
        // The unlock is written into the save string in PlayerPrefs.
        Assert.Contains("<bonusSkinUnlocked>true</bonusSkinUnlocked>", PlayerPrefs.GetString("save"));
    }
}
