/*
 * Links the game to Google Play Games for sign-in, achievements, leaderboard and cloud saves, and
 * bridges these to SaveManager's state. Start loads the local save, activates the platform with
 * saved games enabled and authenticates; on success it loads cloud data and reports the best
 * score. Loading and saving share one open callback, OnSavedGameOpened, and the isSaving flag set
 * just before decides whether it reads or commits. StringToGameData merges cloud data by best
 * score, and cloud writes wait on isCloudDataLoaded, which is set there. The static achievement
 * helpers keep per-id step counts in the save state and grant energy points once per id.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using SavedGame = GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.UI;
using System;

public class GooglePlayScript : MonoBehaviour
{
    public GameRestartScript gameRestartScript;
    public static GameManagerScript gmScript;
    public GameObject gButton;
    bool isSaving;
    bool isCloudDataLoaded;
    /// <summary>
    /// Set in Start, so SaveManager.Save, which calls SaveData through this, relies on Start having
    /// run.
    /// </summary>
    public static GooglePlayScript Instance { get; private set; }

    void Start()
    {   
        Instance = this;

        // IsFirstTime stays 1 until a merge or sign-out sets it to 0. While it is 1,
        // StringToGameData may adopt a better cloud save even when the local save is new.
        if(!PlayerPrefs.HasKey("IsFirstTime")) {
            PlayerPrefs.SetInt("IsFirstTime", 1);
            Debug.Log("Playing first time");
        }

        LoadLocal();

        gmScript = GameManagerScript.Instance;

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()  
            .Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        // Button alpha shows the sign-in state: 110 when signed in, 255 when not.
        Social.localUser.Authenticate((bool success) => {
            if (success) {
                LoadData();
                AddScoreToLeaderboard(GPGSIds.leaderboard_best_score, PlayerPrefs.GetInt("currentBestScore"));
                gButton.GetComponent<Image>().color = new Color32(255, 255, 255, 110);
                Debug.Log("CONNECTED");

            } else {
                gButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                Debug.Log("NOPE");
            }
        });

        GameDataToString();
    }

    public void SignIn() {
        Social.localUser.Authenticate((bool success) => {
        if (success) {
            Debug.Log("SIGNED IN");
            Debug.Log("CONNECTED");
            gButton.GetComponent<Image>().color = new Color32(255, 255, 255, 110);
            LoadData();
            AddScoreToLeaderboard(GPGSIds.leaderboard_best_score, PlayerPrefs.GetInt("currentBestScore"));
            Debug.Log("Saving current data or exporting from cloud");
        } else {
            Debug.Log("NOPE");
            gButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        });
    }

    public void SignOut () {
        PlayGamesPlatform.Instance.SignOut();
        Debug.Log("SIGNED OUT");

        // With IsFirstTime at 0, a later merge adopts cloud data only when the local save wasn't
        // newly created.
        PlayerPrefs.SetInt("IsFirstTime", 0);

        gButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        
    }

    /// <summary>
    /// energyPointsAddedFor is a concatenation of ids, so the Contains check keeps points from
    /// being granted twice for this id.
    /// </summary>
    public static void UnlockAchievement (string id, int energyPointsToAdd) {

        if(!SaveManager.Instance.state.energyPointsAddedFor.Contains(id)) {

            Social.ReportProgress(id, 100.0f, (bool success) => {
                Debug.Log("ACHIEVEMENT UNLOCKED");
            });

            SaveManager.Instance.state.energyPoints += energyPointsToAdd;
            SaveManager.Instance.state.energyPointsAddedFor += id;

            SaveManager.Instance.gmScript.updateEPText();

            Debug.Log("ENERGY POINTS ADDED");
        }
    }

    /// <summary>
    /// Sends the steps as a delta to the platform and adds them to the local count, which
    /// AddEnergyPoints then compares with totalSteps. Example: the all-skins call passes steps 1
    /// and total 9, so the ninth purchase grants the points.
    /// </summary>
    public static void IncrementAchievement (string id, int steps, int energyPointsToAdd, int totalSteps) {
        if(!SaveManager.Instance.state.energyPointsAddedFor.Contains(id)) {

            PlayGamesPlatform.Instance.IncrementAchievement(id, steps, (bool success) => {});

            SetCurrentSteps(id, steps, true);

            Debug.Log("ACHIEVEMENT INCREMENTED " + GetCurrentSteps(id));

            AddEnergyPoints(id, steps, energyPointsToAdd, totalSteps);

            SaveManager.Instance.Save();
        }
    }

    /// <summary>
    /// Takes absolute progress and sends the platform only the gap. Example: platform at 3 and
    /// steps 5 sends 2 and records 5 locally; steps of 3 or less does nothing.
    /// </summary>
    public static void CurrentStepsAchievement (string id, int steps, int energyPointsToAdd, int totalSteps) {
        if(!SaveManager.Instance.state.energyPointsAddedFor.Contains(id)) {

            if(steps > PlayGamesPlatform.Instance.GetAchievement(id).CurrentSteps) {

                int overallSteps = steps - PlayGamesPlatform.Instance.GetAchievement(id).CurrentSteps;

                PlayGamesPlatform.Instance.IncrementAchievement(id, overallSteps, (bool success) => {});
                SetCurrentSteps(id, steps, false);

                Debug.Log("ACHIEVEMENT INCREMENTED");

                AddEnergyPoints(id, steps, energyPointsToAdd, totalSteps);

                SaveManager.Instance.Save();
            }       
        }
    }

    /// <summary>
    /// Grants points once the stored count reaches totalSteps and appends the id, so later calls
    /// for it skip. Two specific ids also set bonus-skin flags.
    /// </summary>
    public static void AddEnergyPoints (string id, int steps, int energyPointsToAdd, int totalSteps) {
        if(GetCurrentSteps(id) >= totalSteps) {

            Debug.Log("ACHIEVEMENT UNLOCKED");

            SaveManager.Instance.state.energyPoints += energyPointsToAdd;
            SaveManager.Instance.state.energyPointsAddedFor += id;
            SaveManager.Instance.gmScript.updateEPText();

            if(id == "CgkIk_62rpYfEAIQAw") {
                SaveManager.Instance.state.bonusSkinUnlocked = true;
                Debug.Log("BONUS SKIN UNLOCKED");
            }

            if(id == "CgkIk_62rpYfEAIQBA") {
                SaveManager.Instance.state.secondBonusSkinUnlocked = true;
                Debug.Log("SECOND BONUS SKIN UNLOCKED");
            }
            
            SaveManager.Instance.Save();

            Debug.Log("ENERGY POINTS ADDED");
        }
    }

    /// <summary>
    /// idArray and currentStepsArray are parallel, with counts stored as strings. A known id gets
    /// steps added when isIncrement is set; otherwise it is raised only to a larger value (stored
    /// 3, steps 5 stores 5; steps 2 keeps 3). An unknown id takes slot i, which then advances.
    /// </summary>
    public static void SetCurrentSteps (string id, int steps, bool isIncrement) {

        int index = Array.IndexOf<string>(SaveManager.Instance.state.idArray, id);

        if(index > -1) {

            int overallSteps;
        
            if(isIncrement) {
                overallSteps = Int32.Parse(SaveManager.Instance.state.currentStepsArray[index]) + steps;

                SaveManager.Instance.state.currentStepsArray.SetValue(overallSteps.ToString(), index);
                SaveManager.Instance.Save();
            }
            else {

                overallSteps = steps - Int32.Parse(SaveManager.Instance.state.currentStepsArray[index]);

                if(overallSteps > 0) {
                    SaveManager.Instance.state.currentStepsArray.SetValue(steps.ToString(), index);
                    SaveManager.Instance.Save();
                }
            }
        }
        else {
            SaveManager.Instance.state.idArray.SetValue(id, SaveManager.Instance.state.i);
            SaveManager.Instance.state.currentStepsArray.SetValue(steps.ToString(), SaveManager.Instance.state.i);

            SaveManager.Instance.state.i++;

            SaveManager.Instance.Save();               
        }
    }

    /// <summary>
    /// Every caller here records the id through SetCurrentSteps before reading it.
    /// </summary>
    public static int GetCurrentSteps (string id) {

        int index = Array.IndexOf<string>(SaveManager.Instance.state.idArray, id);
        int currentSteps = Int32.Parse(SaveManager.Instance.state.currentStepsArray[index]);

        return currentSteps;
    }

    /// <summary>
    /// Users who are not signed in get the sign-in panel instead; ShowLeaderboardUI follows the
    /// same rule.
    /// </summary>
    public void ShowAchievementsUI () {

        if (Social.localUser.authenticated) {
            Social.ShowAchievementsUI();
        }
        else {
            gameRestartScript.ShowSignIn();
        }
        
    }

    public static void AddScoreToLeaderboard(string leaderboardId, int score) {
        Social.ReportScore(score, leaderboardId, (bool success) =>  {
        });
    }

    public void ShowLeaderboardUI() {

        if (Social.localUser.authenticated) {
            Social.ShowLeaderboardUI();
        }
        else {
            gameRestartScript.ShowSignIn();
        }
    }

    
    /// <summary>
    /// Builds the cloud payload: Save XML, a '|', then the best score, e.g.
    /// "&lt;Save&gt;…&lt;/Save&gt;|42". StringToGameData splits on '|' and reads index 1 as the
    /// score.
    /// </summary>
    string GameDataToString() {
        string result = string.Empty; 
        result += Helper.Serialize(SaveManager.Instance.state);
        result += "|";
        result += PlayerPrefs.GetInt("currentBestScore");

        Debug.Log("r = " + result);

        return result;
    }

    /// <summary>
    /// cloudData "0" marks an empty cloud and becomes score 0. Example: local best 10 and cloud
    /// score 15 with a save that isn't new adopts the cloud XML and best score, then reloads the
    /// scene.
    /// </summary>
    void StringToGameData(string cloudData, string localData) {
        string[] splitArray;

        if(cloudData !="0") {
            splitArray = cloudData.Split('|');
            Debug.Log("Setting data to cloud data and splitting");
        }
        else {
            splitArray = new string[] {"0","0"};
            isCloudDataLoaded=true;
            Debug.Log("Setting cloud data to 0");
        }
        
        int localBestScore = PlayerPrefs.GetInt("currentBestScore");

        if(PlayerPrefs.GetInt("IsFirstTime")==1 || (!SaveManager.Instance.isNewSave && Int32.Parse(splitArray[1])>localBestScore)) {
            PlayerPrefs.SetInt("IsFirstTime", 0);
            Debug.Log("First time playing or better cloud save");

            if(Int32.Parse(splitArray[1])>localBestScore) {
                Debug.Log("Successful data compare");
                PlayerPrefs.SetString("save",splitArray[0]);
                PlayerPrefs.SetInt("currentBestScore",Int32.Parse(splitArray[1]));
                Debug.Log("Set data to playerprefs(save) and playerprefs(currentBestScore)");
                LoadLocal();
                // Reloads right away so the scene restarts with the adopted save.
                gameRestartScript.LoadSceneToInvoke();
                SaveManager.Instance.gmScript.updateEPText();
                Debug.Log("Last Cloud Save Load Succeed!");
            }
            else {
                Debug.Log("There is no Save in Cloud");
            }
        }
        else if(localBestScore>Int32.Parse(splitArray[1])) {
                // Local best strictly higher, e.g. 20 against 15: the flag is set before SaveData,
                // so local state is committed to the cloud.
                LoadLocal();
                isCloudDataLoaded=true;
                SaveData();
                return;
        }

        // On these paths the flag is still false unless the cloud was empty, so this SaveData
        // writes only to PlayerPrefs.
        SaveData();

        LoadLocal();
        isCloudDataLoaded = true;
    }

    /// <summary>
    /// isSaving false sends the opened slot to LoadGame. The slot name matches SaveData, and
    /// conflicts are resolved automatically with the UseUnmerged strategy.
    /// </summary>
    public void LoadData() {
        if(Social.localUser.authenticated) {
            isSaving = false;

            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("LightFlight",
            DataSource.ReadCacheOrNetwork,
            SavedGame.ConflictResolutionStrategy.UseUnmerged, OnSavedGameOpened
            );

            Debug.Log("Cloud Save Opened");
        }
        else {
            LoadLocal();
        }
    }

    void LoadLocal() {
        SaveManager.Instance.Load();
        Debug.Log("Loaded Local Data");
    }

    /// <summary>
    /// Before the merge, or when signed out, only PlayerPrefs is written. Otherwise the opened slot
    /// goes to SaveGame, which also saves locally.
    /// </summary>
    public void SaveData() {
        if(!isCloudDataLoaded) {
            SaveLocal();
        }
        else {
            if(Social.localUser.authenticated) {
                isSaving = true;

                ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution("LightFlight",
                DataSource.ReadCacheOrNetwork,
                SavedGame.ConflictResolutionStrategy.UseUnmerged, OnSavedGameOpened);
            
                Debug.Log("Cloud Save Opened");
            }
            else {
                SaveLocal();
            }
        } 
    }

    void SaveLocal () {
        SaveManager.Instance.SaveOffline();
        Debug.Log("Saved Locally");
    }

    /// <summary>
    /// A failed open falls back to the local load or local save that matches the pending operation.
    /// </summary>
    void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game) {
        if(status == SavedGameRequestStatus.Success) {
            if(!isSaving) {
                LoadGame(game);
                Debug.Log("Loading Cloud Data");
            }
            else {
                SaveGame(game);
                Debug.Log("Saving Local Save to Cloud");
            }
            
        }
        else {
            if(!isSaving) {
                LoadLocal();
                Debug.Log("Loading Local Data");
            }
            else {
                SaveLocal();
                Debug.Log("Saving Local Data");
            }
            
        }
    }

    void LoadGame(ISavedGameMetadata game) {
        ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, OnSavedGameDataRead);
    }

    /// <summary>
    /// The local save is written before the cloud commit, so PlayerPrefs holds the same state as
    /// the uploaded bytes.
    /// </summary>
    void SaveGame(ISavedGameMetadata game) {
        string data = GameDataToString();

        SaveLocal();

        byte[] savedData = System.Text.ASCIIEncoding.ASCII.GetBytes(data);

        SavedGameMetadataUpdate updateForMetadata;

        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

        updateForMetadata = builder
            .WithUpdatedDescription("Saved " + DateTime.Now.ToString())
            .Build();

        ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updateForMetadata, savedData, OnSavedGameDataWritten);
    }

    /// <summary>
    /// An empty blob becomes the "0" marker that StringToGameData expects. A failed read changes
    /// nothing.
    /// </summary>
    void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] savedData) {
        if(status == SavedGameRequestStatus.Success) {
            
            string cloudData;
            
            if(savedData.Length==0) {
                cloudData = "0";
                Debug.Log("Cloud Save does not exist, setting to 0");
            }
            else {
                cloudData = System.Text.ASCIIEncoding.ASCII.GetString(savedData);
                Debug.Log("Cloud Data Existing");
            }

            string localData = PlayerPrefs.GetString("save");

            StringToGameData(cloudData, localData);

        }
    }

    void OnSavedGameDataWritten (SavedGameRequestStatus status, ISavedGameMetadata game) {
        if(status == SavedGameRequestStatus.Success) {
            Debug.Log("Succesfully Updated Cloud Save");
        }
        else {
            Debug.Log("Cloud Save Update Failed");
        }
    }
}
