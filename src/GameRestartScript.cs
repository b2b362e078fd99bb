/*
 * Drives the game's menu panels, pause state, scene restart and button sounds from UI button
 * callbacks. Each panel opener shows its panel, blurs the background through the shop script and
 * hides the current menu, and its closer undoes all three. isPaused decides whether that menu is
 * the pause menu or the start-menu text and buttons. Purchase sounds are chosen from strings the
 * shop script holds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameRestartScript : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject pauseButton;
    public GameObject shop;
    public GameObject menuText;
    public GameObject menuButtons;
    public GameObject settings;
    public GameObject support;
    public GameObject signIn;

    public GameObject privacyPolicy;
    
    public ShopManagerScript shopScript;

    public bool isPaused;

    public string URL_RATE="https://play.google.com/store/apps/details?id=com.Seldavo.LightFlight";
    public string URL_PATREON=string.Empty;
    public string URL_PATRONITE=string.Empty;

    
    /// <summary>
    /// GameObject.Find only returns active objects, so these panels are looked up here while still
    /// active, and Start hides them afterwards.
    /// </summary>
    private void Awake() {
        shop = GameObject.Find("Panel Shop");
        settings = GameObject.Find("Panel Settings");
        support = GameObject.Find("Panel Support");
    }

    private void Start() {
        shop.SetActive(false);
        settings.SetActive(false);
        support.SetActive(false);
        signIn.SetActive(false);
        privacyPolicy.SetActive(false);

        isPaused = false;
    }

    /// <summary>
    /// Time scale is restored first because Invoke counts scaled time, so from a paused state the
    /// 0.2 s delay would never elapse. The audio holder is kept alive across the reload.
    /// </summary>
    public void Restart() {
        Time.timeScale = 1f;
        DontDestroyOnLoad(GameObject.Find("Audio Holder"));
        Invoke("LoadSceneToInvoke", 0.2f);
    }
    
    public void Play() {

        pauseMenu.SetActive(false);
        pauseButton.SetActive(true);
        Unblur();
        Time.timeScale = 1f;
        isPaused = false;
    }

    /// <summary>
    /// isPaused must stay in step with timeScale, because the menu helpers and PlayerScript's jump
    /// sound both read it.
    /// </summary>
    public void Pause () {

        pauseMenu.SetActive(true);
        pauseButton.SetActive(false);
        Blur();
        Time.timeScale = 0f;
        isPaused = true;
    }


    public void Shop () {

        shop.SetActive(true);
        
        
        Blur();
        
        MenuSetInactive();

        
    }

    

    public void CloseShop () {
        shop.SetActive(false);
        
        Unblur();

        MenuSetActive();
    }

    public void Settings () {

        settings.SetActive(true);
        
        Blur();

        MenuSetInactive();

        
    }

    public void CloseSettings () {
        settings.SetActive(false);
        Unblur();

        MenuSetActive();
    }

    public void Rate () {
        Application.OpenURL(URL_RATE);
    }

    public void ShowSupport () {
        support.SetActive(true);
        Blur();

        MenuSetInactive();
    }

    public void CloseSupport () {
        support.SetActive(false);
        Unblur();

        MenuSetActive();
    }

    public void Patronite () {
        Application.OpenURL(URL_PATRONITE);
    }

    public void Patreon () {
        Application.OpenURL(URL_PATREON);
    }

    public void ShowSignIn () {
        signIn.SetActive(true);
        Blur();

        MenuSetInactive();
    }

    public void CloseSignIn () {
        signIn.SetActive(false);
        Unblur();

        MenuSetActive();
    }

    /// <summary>
    /// The privacy policy swaps places with the settings panel only, so blur and menu visibility
    /// stay as Settings left them.
    /// </summary>
    public void ShowPrivacyPolicy () {
        privacyPolicy.SetActive(true);
        settings.SetActive(false);
    }

    public void ClosePrivacyPolicy () {
        privacyPolicy.SetActive(false);
        settings.SetActive(true);
    }
    
    public void ButtonSound () {
        FindObjectOfType<AudioManager>().Play("ButtonSound");
    }

    /// <summary>
    /// Plays the purchase sound for "Buy" and the button sound for "Check"; any other value plays
    /// nothing.
    /// </summary>
    public void BuyCheckSoundSkin() {
        string sound = shopScript.playSoundSkin;

        if(sound == "Buy") {
            FindObjectOfType<AudioManager>().Play("PurchaseSound");
        }

        if(sound == "Check") {
            FindObjectOfType<AudioManager>().Play("ButtonSound");
        }
    }

    public void BuyCheckSoundBackground() {
        string sound = shopScript.playSoundBackground;

        if(sound == "Buy") {
            FindObjectOfType<AudioManager>().Play("PurchaseSound");
        }

        if(sound == "Check") {
            FindObjectOfType<AudioManager>().Play("ButtonSound");
        }
    }
    
    /// <summary>
    /// Also called directly by the cloud-load path in GooglePlayScript, which skips the delay.
    /// </summary>
    public void LoadSceneToInvoke() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// A panel hides only the menu it was opened from. MenuSetActive mirrors this, so isPaused must
    /// not change while a panel is open.
    /// </summary>
    private void MenuSetInactive() {
        if(isPaused) {
            pauseMenu.SetActive(false);
        }
        else {
            menuText.SetActive(false);
            menuButtons.SetActive(false);
        }
    }

    private void MenuSetActive() {
        if(isPaused) {
            pauseMenu.SetActive(true);
        }
        else {
            menuText.SetActive(true);
            menuButtons.SetActive(true);
        }
    }

    void Blur() {
        shopScript.Blur();
    }

    void Unblur() {
        shopScript.Unblur();
    }
}
