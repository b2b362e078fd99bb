/*
 * Holds the live Save state and moves it between memory and PlayerPrefs as XML. Save() hands
 * persistence to the Play Games script, which writes locally and, once ready, to the cloud.
 * Purchases and energy-point pickups change the state, save it, refresh the energy text and report
 * achievements.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    public Save state;

    public static SaveManager Instance { get; set; }

    public bool isNewSave { get; private set; }

    public GooglePlayScript gpGames;

    public GameManagerScript gmScript;

    int currentGameEP;

    private void Awake() {
        Instance = this;

        // The default is written and then read back by Load, so state always comes from stored
        // XML. The cloud merge later reads isNewSave.
        if(!PlayerPrefs.HasKey("save")) {
            state = new Save();
            PlayerPrefs.SetString("save", Helper.Serialize(state));
            PlayerPrefs.SetInt("currentBestScore",0);
            isNewSave = true;
            
            Debug.Log("No save file found, creating a new one or exporting from cloud");
        }
        
        Load();

        currentGameEP=0;

        gmScript.updateEPText();
    }

    public void SaveOffline() {
        PlayerPrefs.SetString("save", Helper.Serialize(state));
    }

    public void Save() {
        GooglePlayScript.Instance.SaveData();
    }

    public void Load() {
        state = Helper.Desirializer<Save>(PlayerPrefs.GetString("save"));
    }

   /// <summary>
   /// Index 3 tests mask value 8; with the default mask 1, only index 0 is owned.
   /// </summary>
   public bool isSkinBought (int index) {
            return ((state.skinBought & (1 << index)) != 0);
    }

   public bool isBackgroundBought (int index) {
        return ((state.backgroundBought & (1 << index)) != 0);
   }

   public void BuySkin (int index) {
       state.skinBought |= (1 << index);
   }

    public void BuyBackground (int index) {
       state.backgroundBought |= (1 << index);
   }

   /// <summary>
   /// Removes only the stored key. The in-memory state stays until the next Awake finds no key and
   /// recreates the defaults.
   /// </summary>
   public void ResetSave () {
        PlayerPrefs.DeleteKey("save");       
    }

    /// <summary>
    /// Returns false with no changes when points are short. Otherwise it deducts, sets the bit,
    /// saves and reports purchase achievements; for example, 12 points at cost 10 leaves 2.
    /// </summary>
    public bool BuySkin (int index, int cost) {
        Debug.Log("now: " + state.energyPoints);
        if(state.energyPoints >= cost) {

            state.energyPoints -= cost;
            BuySkin(index);
            this.Save();

            gmScript.updateEPText();

            UnlockSkinAchievement();
            IncrementAllSkinsAchievement();

            Debug.Log("after buy: " + state.energyPoints);
            return true;
        }
        Debug.Log(state.energyPoints);
        return false;
    }

    public bool BuyBackground (int index, int cost) {
        Debug.Log("now: " + state.energyPoints);
        if(state.energyPoints >= cost) {

            state.energyPoints -= cost;
            BuyBackground(index);
            this.Save();

            gmScript.updateEPText();

            UnlockBackgroundAchievement();
            IncrementAllBackgroundsAchievement();

            Debug.Log("after buy: " + state.energyPoints);
            return true;
        }
        Debug.Log(state.energyPoints);
        return false;
    }

    public void AddEnergyPoint() {
        FindObjectOfType<AudioManager>().Play("EnergyPointSound");   
        
        state.energyPoints++;
        this.Save();

        // currentGameEP resets to 0 in Awake. It is passed as absolute progress, so the first
        // pickup unlocks one achievement, and 5 and 10 pickups complete the two step achievements.
        currentGameEP++;

        UnlockAchievement();
        IncrementAchievement();

        gmScript.updateEPText();
    }

    void UnlockAchievement () {
        if(currentGameEP == 1) {
            GooglePlayScript.UnlockAchievement("CgkIk_62rpYfEAIQDQ", 5);
        }
    }

    void IncrementAchievement () {
        GooglePlayScript.CurrentStepsAchievement("CgkIk_62rpYfEAIQDg", currentGameEP, 25, 5);
        GooglePlayScript.CurrentStepsAchievement("CgkIk_62rpYfEAIQDw", currentGameEP, 50, 10);
    }

    void UnlockSkinAchievement () {
        GooglePlayScript.UnlockAchievement("CgkIk_62rpYfEAIQAQ", 5);
    }

    void UnlockBackgroundAchievement () {
        GooglePlayScript.UnlockAchievement("CgkIk_62rpYfEAIQAg", 15);
    }

    void IncrementAllSkinsAchievement () {
        GooglePlayScript.IncrementAchievement("CgkIk_62rpYfEAIQAw", 1, 100, 9);
    }

    void IncrementAllBackgroundsAchievement () {
        GooglePlayScript.IncrementAchievement("CgkIk_62rpYfEAIQBA", 1, 100, 4);
    }
}
