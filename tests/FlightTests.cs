/*
 * Plays the game through the start program's commands and checks the flight: the start menu's best
 * score and Play, taps that switch on gravity and jump, obstacles that spawn and score, energy
 * point pickups, game over from leaving the screen or hitting an obstacle, and pause, resume and
 * restart. Each test runs in its own data folder through GameTest, which returns what the commands
 * printed, so the assertions mix scene lookups with printed sound lines. Times in the checks add
 * up from the wait commands after the first tap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests : GameTest
{
    [Fact]
    public void StartMenuShowsTheSavedBestScoreAndPlayLoadsTheGameWithMusic()
    {
        // The first launch runs on this test's empty data folder, so the printed best score text
        // shows 0.
        Assert.Contains("text Best Score Text: Best Score: 0", Launch("look"));
        // Setting the pref and launching again shows that the start menu reads currentBestScore at
        // launch.
        PlayerPrefs.SetInt("currentBestScore", 12);
        Launch();
        Assert.Equal("Best Score: 12", TextOf("Best Score Text"));
        // No Audio Holder exists on the start menu; after Play and a 0.1 s wait there is a
        // GameManager and an Audio Source.
        Assert.Null(GameObject.Find("Audio Holder"));
        Run("click Play", "wait 0.1");
        Assert.NotNull(GameObject.Find("GameManager"));
        Assert.NotNull(GameObject.Find("Audio Source"));
    }

    [Fact]
    public void TapsTurnGravityOnJumpWithSoundAndTheTrailAndBackgroundsFollow()
    {
        string output = InGame("tap");
        var body = Find<Rigidbody2D>("Player Light");
        // The first tap sets the player body's gravityScale to 5, removes the Tap To Jump prompt
        // and prints the jump sound.
        Assert.Equal(5, body.gravityScale);
        Assert.Null(GameObject.Find("Tap To Jump"));
        Assert.Contains("Sound: JumpSound", output);
        Run("wait 0.3");
        // After 0.3 s under that gravity the body is falling; the second tap turns its y velocity
        // positive again.
        Assert.True(body.velocity.y < 0);
        Assert.Contains("Sound: JumpSound", Run("tap"));
        Assert.True(body.velocity.y > 0);
        // The trail's first vertex sits at the player's current height, so the line follows the
        // body.
        Assert.Equal(body.transform.position.y, Find<LineRenderer>("Player Light").GetPosition(0).y);
        // A positive x offset on the Quad's material shows the background has scrolled.
        Assert.True(Find<MeshRenderer>("Quad").material.mainTextureOffset.x > 0);
    }

    [Fact]
    public void ObstaclesSpawnEveryTwoSecondsAndEachPassedOneScores()
    {
        InGame("tap");
        // A Static body is skipped by the physics step, so the player neither falls nor moves
        // during the long waits below.
        Find<Rigidbody2D>("Player Light").bodyType = RigidbodyType2D.Static;
        Run("wait 0.6");
        // 0.6 s after the tap exactly one obstacle exists, using the first obstacle sprite, at a y
        // between 2 and 6 away from zero either way.
        GameObject first = Obstacles().Single();
        Assert.Equal("Obstacle 0", first.GetComponent<SpriteRenderer>().sprite.name);
        Assert.InRange(Mathf.Abs(first.transform.position.y), 2, 6);
        Run("wait 2");
        // Two seconds later a second obstacle has spawned.
        Assert.Equal(2, Obstacles().Length);
        string output = Run("wait 3.5");
        // By 6.1 s after the tap one obstacle has been passed: the score text, the point sound and
        // the manager's count all show 1.
        Assert.Equal("1", TextOf("Score"));
        Assert.Contains("Sound: PointSound", output);
        Assert.Equal(1, GameManagerScript.Instance.myScore);
    }

    static GameObject[] Obstacles() { return Engine.Active().Where(o => o.tag == "Obstacles").ToArray(); }

    [Fact]
    public void FlyingThroughAnEnergyPointSavesItAndAdvancesItsAchievements()
    {
        InGame();
        // Calls the spawner directly instead of waiting for one; after 0.1 s its clone is expected
        // at a y between -4.1 and -2.
        GameManagerScript.Instance.EnergyPointsSpawner(3f);
        Run("wait 0.1");
        GameObject point = GameObject.Find("Energy Point(Clone)");
        Assert.InRange(point.transform.position.y, -4.1f, -2f);
        // Placing the point at the player's position lets the next wait's steps register the
        // contact.
        point.transform.position = GameObject.Find("Player Light").transform.position;
        string output = Run("wait 0.1");
        Assert.Contains("Sound: EnergyPointSound", output);
        Assert.Null(GameObject.Find("Energy Point(Clone)"));
        // One point, and five more for the first-point achievement.
        Assert.Equal("Energy Points: 6", GameManagerScript.Instance.epPauseText.text);
        Assert.Equal("6", GameManagerScript.Instance.epShopText.text);
        // The new total is also written into the save string kept in PlayerPrefs.
        Assert.Contains("<energyPoints>6</energyPoints>", PlayerPrefs.GetString("save"));
        Assert.Equal(1, PlayGamesPlatformSteps("CgkIk_62rpYfEAIQDg"));
    }

    /// <summary>
    /// Reads an achievement's step count from PlayGamesPlatform.Instance, the platform the game
    /// reports to.
    /// </summary>
    static int PlayGamesPlatformSteps(string id) { return GooglePlayGames.PlayGamesPlatform.Instance.GetAchievement(id).CurrentSteps; }

    [Fact]
    public void LeavingTheScreenEndsTheGameKeepsTheBestScoreAndSendsIt()
    {
        InGame("tap");
        GameManagerScript.Instance.myScore = 3;
        // With gravity on and no further taps, two seconds take the player off the screen; the
        // score of 3 set by hand is what the best score keeps.
        Run("wait 2");
        Assert.False(Find<PlayerScript>("Player Light").isAlive);
        Assert.NotNull(GameObject.Find("Game Menu Canvas"));
        // Game over swaps the in-game Canvas for the Game Menu Canvas.
        Assert.Null(GameObject.Find("Canvas"));
        Assert.Equal("Best Score: 3", TextOf("Best Score"));
        Assert.Equal(3, PlayerPrefs.GetInt("currentBestScore"));
        // The Leaderboard click prints the submitted best score, showing it was reported.
        Assert.Contains("best score 3", Run("click Leaderboard"));
        Assert.Equal(1, PlayGamesPlatformSteps("YOUR_ACHIEVEMENT_ID_GAMES_PLAYED_5"));
        // One finished game is one step of the games-played achievement; the score of 3 gives the
        // best-score achievement 3 steps.
        Assert.Equal(3, PlayGamesPlatformSteps("YOUR_ACHIEVEMENT_ID_BEST_SCORE_5"));
        int obstacles = Obstacles().Length;
        Run("wait 4");
        // After game over no new obstacles spawn, so four more seconds leave at most the same
        // count.
        Assert.True(Obstacles().Length <= obstacles);
        // A fresh launch on the same data folder reads the kept best score back.
        Assert.Contains("Best Score: 3", Launch("look"));
    }

    [Fact]
    public void HittingAnObstacleKillsThePlayer()
    {
        InGame("tap", "wait 0.6");
        // 0.6 s after the tap one obstacle exists; moving it onto the player makes them touch.
        Obstacles()[0].transform.position = GameObject.Find("Player Light").transform.position;
        Run("wait 0.1");
        // The hit is flagged within 0.1 s; a second later the player is dead and the game menu
        // shows.
        Assert.True(Find<PlayerScript>("Player Light").hitObstacle);
        Run("wait 1");
        Assert.False(Find<PlayerScript>("Player Light").isAlive);
        Assert.NotNull(GameObject.Find("Game Menu Canvas"));
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndRestartReloadsWithTheMusic()
    {
        InGame("tap", "click Pause Button");
        Vector3 paused = GameObject.Find("Player Light").transform.position;
        Run("wait 1");
        Assert.Equal(paused.y, GameObject.Find("Player Light").transform.position.y);
        // While paused, timeScale is 0 and a one-second wait leaves the player's height unchanged.
        Assert.Equal(0, Time.timeScale);
        Run("click Resume", "wait 0.1");
        // After Resume the player moves again.
        Assert.NotEqual(paused.y, GameObject.Find("Player Light").transform.position.y);
        GameObject manager = GameObject.Find("GameManager");
        Run("click Pause Button", "click Pause Restart", "wait 0.3");
        // Restart from the pause menu builds a new GameManager object, resets timeScale to 1 and
        // brings back the music and the Tap To Jump prompt.
        Assert.NotSame(manager, GameObject.Find("GameManager"));
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("Audio Source"));
        Assert.NotNull(GameObject.Find("Tap To Jump"));
    }
}
