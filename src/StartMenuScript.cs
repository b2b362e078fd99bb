using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMenuScript : MonoBehaviour
{
    //Get last high score text
    public Text startMenuBestScoreGUI;
    //get the music
    public GameObject music;
    //Play when press "PLAY Its show time "
    public static StartMenuScript Instance { get; set; }

    /// <summary>
    /// Instance points at the most recently loaded menu.
    /// </summary>
    private void Awake() {
        Instance = this;
        music = GameObject.Find("Audio Holder");
        //MAKE OUR AUDIO eternal pls
        DontDestroyOnLoad(music);
        //get high score first time they play
        startMenuBestScoreGUI.text = "Best Score: " + PlayerPrefs.GetInt("currentBestScore").ToString();
    }

    private void Start() {
        //Remove music on enter the start menu Its disgusting to have music till the end of the game
        music.SetActive(false);
        // Read again in Start. A missing key reads as 0.
        startMenuBestScoreGUI.text = "Best Score: " + PlayerPrefs.GetInt("currentBestScore").ToString();
    }

    public void PlayButtonSwitchScenes() {
        // Loads build index 1 after a short delay instead of inside the button callback.
        Invoke("LoadSceneToInvoke", 0.01f);
    }

    //Activate Sound when we go to the game :)
    public void MusicSetTrue() {music.SetActive(true);}

    private void LoadSceneToInvoke() {SceneManager.LoadScene(1);}
}
