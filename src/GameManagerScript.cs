/*
 * Runs a round in scene build index 1. Once the player's gravity turns on, it spawns an obstacle
 * at x = 11 every 2 s. After a random 5 to 10 obstacles, it also spawns an energy point on the
 * opposite side. When the player dies, it stops spawning, shows the end menu once, stores a new
 * best score in PlayerPrefs and updates achievements. GmAddScore raises the score and plays a
 * sound. Energy points live in SaveManager's state and are mirrored into three texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class GameManagerScript : MonoBehaviour
{
    /// <summary>
    /// Instance is assigned in Start, so it is null until this object's Start has run.
    /// </summary>
    public static GameManagerScript Instance { get; set; }

    public Text myScoreGUI, currentScoreGUI, bestScoreGUI, pauseBestScoreGUI, energyPointsGUI;
    public int myScore;
    public Transform bottomObstacle, topObstacle;
    bool startSpawnObstacles;
    public float obstaclePosition;
    /// <summary>
    /// This counts the obstacles spawned since the last energy point and is compared with
    /// randomPointSpawn.
    /// </summary>
    public int i;
    /// <summary>
    /// The integer Random.Range excludes its maximum, so this target is 5 to 10.
    /// </summary>
    int randomPointSpawn;
    public int energyPointsSum;
    public Transform energyPoint;
    public GameObject canvas, currentScoreCanvas, music;
    public SaveManager saveManager;
    public ShopManagerScript shop;
    public GameObject obstTop, obstBot;
    [SerializeField] GameObject gameMenuUI;
    public PlayerScript playerScript;

    public Text epShopText, epPauseText;


    void Start()
    {
        Instance = this;

        // In other scenes, Start only refreshes the energy-point texts.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            music = GameObject.Find("Audio Holder");

            startSpawnObstacles = false;

            i = 0;
            randomPointSpawn = UnityEngine.Random.Range(5, 11);
            Debug.Log(randomPointSpawn);

            menuAppearOnce = true;
            pointsToIncreaseSpeed = 2;

            canceledInvoke = false;

            // The Audio Holder survives scene loads, so music keeps playing across them.
            DontDestroyOnLoad(music);

            // GameObject.Find only sees active objects, so these canvases must start active. Once
            // hidden, they cannot be found this way again.
            GameObject.Find("Current Score Canvas").SetActive(false);
            gameMenuUI.SetActive(false);

            GameObject.Find("Pause Menu Canvas").SetActive(false);

            bestScoreGUI.text = "Best Score: " + PlayerPrefs.GetInt("currentBestScore", 0).ToString();

            pauseBestScoreGUI.text = "Best Score: " + PlayerPrefs.GetInt("currentBestScore", 0).ToString();
        }

        // All three energy-point texts must be assigned in every scene where this runs.
        updateEPText();
    }
    void FixedUpdate()
    {
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            MenuAppear();

            // The flag stops InvokeRepeating from stacking. The first spawn comes after 0.5 s and
            // then one every 2 s.
            if (playerScript.isGravity && !startSpawnObstacles)
            {
                InvokeRepeating("ObstacleSpawner", 0.5f, 2f);
                startSpawnObstacles = true;
            }

            // CancelInvoke with no arguments stops every pending invoke on this script. The flag
            // makes this happen only once.
            if (playerScript.isAlive == false && canceledInvoke == false)
            {
                CancelInvoke();
                Debug.Log("Canceled Invoke");
                canceledInvoke = true;
            }
        }

    }

    public void updateEPText()
    {
        energyPointsGUI.text = "Energy Points: " + SaveManager.Instance.state.energyPoints;
        epShopText.text = string.Empty + SaveManager.Instance.state.energyPoints;
        epPauseText.text = "Energy Points: " + SaveManager.Instance.state.energyPoints;

        Debug.Log("Energy Points Texts Updated");
    }


    /// <summary>
    /// The AudioManager is searched for on every call and must have a "PointSound" entry, or Play
    /// throws.
    /// </summary>
    public void GmAddScore()
    {
        FindObjectOfType<AudioManager>().Play("PointSound");
        myScore++;
        myScoreGUI.text = myScore.ToString();
        currentScoreGUI.text = myScore.ToString();
    }

    public void ObstacleSpawner()
    {
        // The integer range gives 0 or 1, so bottom and top obstacles are equally likely.
        int randomObstacle = UnityEngine.Random.Range(0, 2);

        //Left Boundary for obstacle spawn
        float posTopLeft = 2.0f;
        //Right Boundary for obstacle spawn
        float posTopRight = 6.0f;
        //Left Boundary for obstacle spawn
        float posBottomLeft = -6.0f;
        //Right Boundary for obstacle spawn
        float posBottomRight = -2.0f;

        // Case 0 places a bottom obstacle with y between -6 and -2. Case 1 places a top obstacle
        // with y between 2 and 6.
        switch (randomObstacle)
        {
            case 0:
                obstaclePosition = UnityEngine.Random.Range(posBottomLeft, posBottomRight);
                // The skin is set on the source object before cloning, so each clone takes the
                // current shop skin.
                obstBot.GetComponent<SpriteRenderer>().sprite = shop.obstSkin;
                Instantiate(obstBot.transform, new Vector2(11, obstaclePosition), Quaternion.identity);
                i++;
                Debug.Log(i + " / " + randomPointSpawn);
                // For example, with a target of 7, the seventh obstacle brings an energy point.
                // The counter then resets and a new target is drawn.
                if (i == randomPointSpawn)
                {
                    EnergyPointsSpawner(obstaclePosition);
                    randomPointSpawn = UnityEngine.Random.Range(5, 11);
                    i = 0;
                    Debug.Log(randomPointSpawn);
                }
                break;

            case 1:
                obstaclePosition = UnityEngine.Random.Range(posTopLeft, posTopRight);
                obstTop.GetComponent<SpriteRenderer>().sprite = shop.obstSkin;
                Instantiate(obstTop.transform, new Vector2(11, obstaclePosition), Quaternion.identity);
                i++;
                Debug.Log(i + " / " + randomPointSpawn);
                if (i == randomPointSpawn)
                {
                    EnergyPointsSpawner(obstaclePosition);
                    randomPointSpawn = UnityEngine.Random.Range(5, 11);
                    i = 0;
                    Debug.Log(randomPointSpawn);
                }
                break;
        }
    }
    /// <summary>
    /// These three fields are set in Start. The first two flags keep the end-of-round actions to
    /// one run per round.
    /// </summary>
    bool menuAppearOnce;
    bool canceledInvoke;
    int pointsToIncreaseSpeed;

    /// <summary>
    /// This runs every FixedUpdate, but its body runs only once, on the first step after the player
    /// dies. It refreshes the texts, shows the end menus, checks the best score and counts the
    /// game.
    /// </summary>
    void MenuAppear()
    {
        if (playerScript.isAlive == false && menuAppearOnce == true)
        {
            updateEPText();
            canvas.SetActive(false);
            currentScoreCanvas.SetActive(true);
            gameMenuUI.SetActive(true);

            setBestScore();

            GamesPlayedAchievementsUpdate();

            menuAppearOnce = false;
        }

    }

    /// <summary>
    /// Nothing changes unless the score beats the stored best (default 0). Then the new best goes
    /// to PlayerPrefs, both texts, the leaderboard and the achievements, and SaveManager saves.
    /// </summary>
    public void setBestScore()
    {
        if (myScore > PlayerPrefs.GetInt("currentBestScore", 0))
        {

            PlayerPrefs.SetInt("currentBestScore", myScore);
            bestScoreGUI.text = "Best Score: " + PlayerPrefs.GetInt("currentBestScore").ToString();
            pauseBestScoreGUI.text = "Best Score: " + PlayerPrefs.GetInt("currentBestScore").ToString();
            GooglePlayScript.AddScoreToLeaderboard(GPGSIds.leaderboard_best_score, PlayerPrefs.GetInt("currentBestScore"));

            BestScoreAchievementsUpdate();

            SaveManager.Instance.Save();

        }
    }

    /// <summary>
    /// Each call passes the stored best score along with two fixed numbers per achievement to
    /// GooglePlayScript.
    /// </summary>
    public void BestScoreAchievementsUpdate()
    {
        GooglePlayScript.CurrentStepsAchievement("YOUR_ACHIEVEMENT_ID_BEST_SCORE_5", PlayerPrefs.GetInt("currentBestScore"), 5, 5);
        GooglePlayScript.CurrentStepsAchievement("YOUR_ACHIEVEMENT_ID_BEST_SCORE_10", PlayerPrefs.GetInt("currentBestScore"), 10, 10);
        GooglePlayScript.CurrentStepsAchievement("YOUR_ACHIEVEMENT_ID_BEST_SCORE_25", PlayerPrefs.GetInt("currentBestScore"), 20, 25);
        GooglePlayScript.CurrentStepsAchievement("YOUR_ACHIEVEMENT_ID_BEST_SCORE_30", PlayerPrefs.GetInt("currentBestScore"), 20, 30);
        GooglePlayScript.CurrentStepsAchievement("YOUR_ACHIEVEMENT_ID_BEST_SCORE_40", PlayerPrefs.GetInt("currentBestScore"), 20, 40);
        GooglePlayScript.CurrentStepsAchievement("YOUR_ACHIEVEMENT_ID_BEST_SCORE_50", PlayerPrefs.GetInt("currentBestScore"), 25, 50);
        GooglePlayScript.CurrentStepsAchievement("YOUR_ACHIEVEMENT_ID_BEST_SCORE_75", PlayerPrefs.GetInt("currentBestScore"), 50, 75);
        GooglePlayScript.CurrentStepsAchievement("YOUR_ACHIEVEMENT_ID_BEST_SCORE_100", PlayerPrefs.GetInt("currentBestScore"), 50, 100);
        GooglePlayScript.CurrentStepsAchievement("YOUR_ACHIEVEMENT_ID_BEST_SCORE_125", PlayerPrefs.GetInt("currentBestScore"), 50, 125);
        GooglePlayScript.CurrentStepsAchievement("YOUR_ACHIEVEMENT_ID_BEST_SCORE_150", PlayerPrefs.GetInt("currentBestScore"), 100, 150);
        GooglePlayScript.CurrentStepsAchievement("YOUR_ACHIEVEMENT_ID_BEST_SCORE_175", PlayerPrefs.GetInt("currentBestScore"), 100, 175);
        GooglePlayScript.CurrentStepsAchievement("YOUR_ACHIEVEMENT_ID_BEST_SCORE_200", PlayerPrefs.GetInt("currentBestScore"), 200, 200);
    }

    /// <summary>
    /// Puts the point on the side opposite the obstacle. A top obstacle at 4 gives a y between -1
    /// and -4.1. A bottom obstacle at -3 gives a y between 2 and 4.1.
    /// </summary>
    public void EnergyPointsSpawner(float obstPos)
    {
        float newObstPosMin;
        float newObstPosMax;
        float finalObstPos;
        // ObstacleSpawner never produces 0, since both ranges stop 2 units short of it.
        if (obstPos > 0)
        {
            newObstPosMin = obstPos - 5f;
            newObstPosMax = -4.1f;
            finalObstPos = UnityEngine.Random.Range(newObstPosMin, newObstPosMax);
            Debug.Log(finalObstPos + " = " + obstPos + " - 5");
        }

        else
        {
            newObstPosMin = obstPos + 5f;
            newObstPosMax = 4.1f;
            finalObstPos = UnityEngine.Random.Range(newObstPosMin, newObstPosMax);
            Debug.Log(finalObstPos + " = " + obstPos + " + 5");
        }

        // The point spawns at the same x as the obstacles, so it enters beside the one that
        // triggered it.
        Instantiate(energyPoint, new Vector2(11, finalObstPos), Quaternion.identity);
    }

    /// <summary>
    /// Through MenuAppear, each finished round adds one step to every games-played achievement.
    /// </summary>
    private void GamesPlayedAchievementsUpdate()
    {

        GooglePlayScript.IncrementAchievement("YOUR_ACHIEVEMENT_ID_GAMES_PLAYED_5", 1, 5, 5);
        GooglePlayScript.IncrementAchievement("YOUR_ACHIEVEMENT_ID_GAMES_PLAYED_10", 1, 10, 10);
        GooglePlayScript.IncrementAchievement("YOUR_ACHIEVEMENT_ID_GAMES_PLAYED_25", 1, 15, 25);
        GooglePlayScript.IncrementAchievement("YOUR_ACHIEVEMENT_ID_GAMES_PLAYED_50", 1, 20, 50);
        GooglePlayScript.IncrementAchievement("YOUR_ACHIEVEMENT_ID_GAMES_PLAYED_100", 1, 20, 100);
        GooglePlayScript.IncrementAchievement("YOUR_ACHIEVEMENT_ID_GAMES_PLAYED_150", 1, 20, 150);
        GooglePlayScript.IncrementAchievement("YOUR_ACHIEVEMENT_ID_GAMES_PLAYED_200", 1, 20, 200);

    }
}
