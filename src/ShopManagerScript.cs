using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop for skins and backgrounds. The cost and name arrays are indexed by each button's position
/// under its panel, so the child order must match them.
/// </summary>
public class ShopManagerScript : MonoBehaviour {

    //Get GameObject "PanelShop"
    public GameObject shop;

    //Get SKins and Backgrouds
    public Transform skinsPanel;
    public Transform backgroundsPanel;

    //Get UI Text displayed on buttons
    public Text skinBuySetText;
    public Text backgroundBuySetText;

    //Get check buttons
    public GameObject skinsCheckButton;
    public GameObject backgroundsCheckButton;

    //Get lists for buying
    private int[] skinCost = { 0, 25, 50, 50, 75, 75, 100, 100, 150, 150};
    /// <summary>
    /// Indexed like backgrounds, blurredBackgrounds, obstacleSkins and both tint arrays, so all of
    /// them must keep five entries.
    /// </summary>
    private int[] backgroundCost = { 0, 100, 150, 200, 250};
    /// <summary>
    /// Names are shown once an item is bought. Unbought items show "?".
    /// </summary>
    private string[] skinNames = { "Light", "Moon", "Black Hole", "Orange", "Bowling Ball", "Sun", "Bubble", "Rainbow", "Blue Neon", "Pacman"};
    private string[] backgroundNames = { "Grassland", "Desert", "Rain", "Cosmos", "Oranges"};

    //Index variables
    private int selectedSkinIndex;
    private int selectedBackgroundIndex;

    //Material to store each independent background material (check the code) changes;
    public Material[] backgrounds = new Material[5];
    public Material[] blurredBackgrounds = new Material[5];
    public Sprite[] obstacleSkins = new Sprite[5];
    public Sprite[] skins = new Sprite[10];
    //skins' time travel arror array
    public Gradient[] trails = new Gradient[10];
    public Color[] menuTintColor = new Color[5];
    public Color[] textTintColor = new Color[5];

    //Get hold of mi SpriteRenderer to change image in m main menu pls as the main material for my skin changes lole
    public SpriteRenderer player;
    public SpriteRenderer obstacleSpriteBot;
    public SpriteRenderer obstacleSpriteTop;
    public MeshRenderer backgroundMaterial;
    public GameObject[] allMenuTint;
    public Sprite obstSkin;

    //Check and Buy button pes
    public Sprite buttonCheck;
    public Sprite buttonBuy;
    public string playSoundSkin;
    public string playSoundBackground;
    public GameObject rainQuad;

    public GameObject additionalObject;

    //Awake imediately works after we switch to shop interface 
    private void Awake() {
        // Scene objects are found by name, so renaming any of them in the scene breaks the shop at
        // load.
        shop = GameObject.Find("Panel Shop");
        skinsPanel = GameObject.Find("Skins").GetComponent<Transform>();
        backgroundsPanel = GameObject.Find("Backgrounds").GetComponent<Transform>();
        skinBuySetText = GameObject.Find("TextSkins").GetComponent<Text>();
        backgroundBuySetText = GameObject.Find("TextBackgrounds").GetComponent<Text>();
        skinsCheckButton = GameObject.Find("Button Check Skins");
        backgroundsCheckButton = GameObject.Find("Button Check Backgrounds");
        backgroundMaterial = GameObject.Find("Quad").GetComponent<MeshRenderer>();
        // InitShop needs the panels looked up above.
        InitShop();
        //Colour orange skin in skin menu if slight needed orange skin is bought
        GameObject.Find("OrangeSkinImage").GetComponent<Image>().color = SaveManager.Instance.isSkinBought(3) ? new Color(255, 255, 255, 255) : new Color(0, 0, 0, 255);
    }

    //OnStart cause Awake is redundant and only works once
    public void Start() {
        //Setting all necessary assets when game is started via shared preferences saved
        //Load sprites and backgrounds
        obstSkin = obstacleSkins[SaveManager.Instance.state.currentBackground];
        // Saved indices pick the assets, so currentSkin must stay within 0..9 and
        // currentBackground within 0..4.
        player.sprite = skins[SaveManager.Instance.state.currentSkin];
        player.gameObject.GetComponent<LineRenderer>().colorGradient = trails[SaveManager.Instance.state.currentSkin];
        obstacleSpriteBot.sprite = obstSkin;
        obstacleSpriteTop.sprite = obstSkin;
        backgroundMaterial.material = backgrounds[SaveManager.Instance.state.currentBackground];

        //Disable Check button at the very beginning
        skinsCheckButton.GetComponent<Button>().enabled = false;
        backgroundsCheckButton.GetComponent<Button>().enabled = false;
        skinsCheckButton.SetActive(false);
        backgroundsCheckButton.SetActive(false);

        //Turn on rain at the start of the game!
        rainQuad.SetActive(SaveManager.Instance.state.isRaining);

        //Colourise menu according to selected Background!
        for(int i = 0; i < allMenuTint.Length; i++)
        {
            foreach (var thing in allMenuTint[i].GetComponentsInChildren<Image>())
            {thing.color = menuTintColor[SaveManager.Instance.state.currentBackground];}
            foreach (var textThing in allMenuTint[i].GetComponentsInChildren<Text>())
            {textThing.color = textTintColor[SaveManager.Instance.state.currentBackground];}
            
        }

        //Disable unprurchased additionalObject when starting!
        additionalObject.SetActive(false);

        // Index 3 is the skin that shows the extra object. SetSkin keeps the same rule.
        if (SaveManager.Instance.state.currentSkin == 3) {additionalObject.SetActive(true);} else {additionalObject.SetActive(false);}
    }

    //Script for button to set or buy:
    private void InitShop() {
        //We want to fill our SKins Menu with colours or greyness depending on prior purchase
        int index = 0;
        foreach (Transform child in skinsPanel)
        {
            // Copied on each pass so every lambda keeps its own index, not the value the loop ends
            // on.
            int currentIndex = index;
            //Initialize buttons as selectable 
            Button b = child.GetComponent<Button>();
            b.onClick.AddListener(() => OnSkinSelect(currentIndex));

            //Fill in the colour of each skin depending on upurchased (black) or purchased (normal). If they are pucrhased the texts swith internally
            Image skinColour = child.GetComponent<Image>();
            skinColour.color = (SaveManager.Instance.isSkinBought(index) == true) ? new Color(255, 255, 255, 255) : new Color(0, 0, 0, 255);
            Text txt = child.GetComponentInChildren<Text>();
            txt.text = (SaveManager.Instance.isSkinBought(index) == true) ? skinNames[currentIndex] : "?";

            index += 1;
        }

        index = 0;
        ////We want to fill our Backgounds Menu with colours or greyness depending on prior purchase
        foreach (Transform child in backgroundsPanel)
        {
            int currentIndex = index;

            //Initialize buttons as selectable
            Button b = child.GetComponent<Button>();
            b.onClick.AddListener(() => OnBackgroundSelect(currentIndex));

            //Fill in the colour of each skin depending on upurchased (black) or purchased (normal). If they are pucrhased the texts swith internally
            Image skinColour = child.GetComponent<Image>();
            skinColour.color = (SaveManager.Instance.isBackgroundBought(index) == true) ? new Color(255, 255, 255, 255) : new Color(0, 0, 0, 255);
            Text txt = child.Find("Text").GetComponent<Text>();
            txt.text = (SaveManager.Instance.isBackgroundBought(index) == true) ? backgroundNames[currentIndex] : "?";
            Text txtt = child.Find("Text (1)").GetComponent<Text>();
            // Bought backgrounds get an empty second text, which is removed below.
            txtt.text = (SaveManager.Instance.isBackgroundBought(index) == true) ? string.Empty : "?";

            //If the text is empty (pure purchased skins) - remove dublicated text from scene
            if (txtt.text == string.Empty) {Destroy(txtt.gameObject);}

            index += 1;
        }
    }



    //Functions below are bound with each button clicked on. Activates on button click events
    private void OnSkinSelect(int currentIndex) {
        // The select sound plays even on a repeat tap. The guard below only skips the rescale and
        // the button update.
        skinsCheckButton.SetActive(true);
        FindObjectOfType<AudioManager>().Play("SelectSound");
        // Repeat taps on the same item return early, except index 0, which is also the starting
        // value and is re-run every time.
        if (selectedSkinIndex == currentIndex & selectedSkinIndex != 0) { return; }

        //Upscale chosen SKin button and set to desired scale
        //Upscale to movable SKIN selection
        skinsPanel.GetChild(selectedSkinIndex).GetComponent<RectTransform>().localScale = Vector3.one;
        skinsPanel.GetChild(currentIndex).GetComponent<RectTransform>().localScale = Vector3.one * 1.4f;
        Debug.Log("Selecting skin button: " + currentIndex);

        selectedSkinIndex = currentIndex;

        // Reset to enabled at full alpha first. The branches below dim it again to alpha 110 when
        // the item is current or too expensive.
        skinsCheckButton.GetComponent<Button>().enabled = true;
        skinsCheckButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

        //Change back check button to enabled if changed the shin to a purchased skin other that current!
        if (SaveManager.Instance.isSkinBought(currentIndex)) {
            skinsCheckButton.GetComponent<Image>().sprite = buttonCheck;
            playSoundSkin = "Check";
            //Disable Button if its the last current selected skin alfalfa
            if (selectedSkinIndex == SaveManager.Instance.state.currentSkin) {
                skinBuySetText.text = "Current";
                skinsCheckButton.GetComponent<Button>().enabled = false;
                skinsCheckButton.GetComponent<Image>().color = new Color32(255, 255, 255, 110);
            }
            else {skinBuySetText.text = "Set";}
        } 
        else {
            skinsCheckButton.GetComponent<Image>().sprite = buttonBuy;
            skinBuySetText.text = "Buy:" + skinCost[currentIndex].ToString();
            playSoundSkin = "Buy";

            //Camouflage not buyable skins if points are not enough!
            if (SaveManager.Instance.state.energyPoints < skinCost[selectedSkinIndex]) {
                skinsCheckButton.GetComponent<Button>().enabled = false;
                skinsCheckButton.GetComponent<Image>().color = new Color32(255, 255, 255, 110);
            }
        }


    }

    private void OnBackgroundSelect(int currentIndex) {
        backgroundsCheckButton.SetActive(true);

        FindObjectOfType<AudioManager>().Play("SelectSound");
        if (selectedBackgroundIndex == currentIndex & selectedBackgroundIndex != 0) { return; }

        //Upscale chosen Background button and set to desired scale
        //Upscale to movable BACKGROUND selection
        backgroundsPanel.GetChild(selectedBackgroundIndex).GetComponent<RectTransform>().localScale = Vector3.one * 0.7f;
        backgroundsPanel.GetChild(currentIndex).GetComponent<RectTransform>().localScale = Vector3.one * 0.9f;
        Debug.Log("Selecting background button: " + currentIndex);

        selectedBackgroundIndex = currentIndex;

        backgroundsCheckButton.GetComponent<Button>().enabled = true;
        backgroundsCheckButton.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

        //Change back check button to enabled if changed the background to a purchased background other that current!
        if (SaveManager.Instance.isBackgroundBought(currentIndex)) {
            backgroundsCheckButton.GetComponent<Image>().sprite = buttonCheck;
            playSoundBackground = "Check";
            //Disable Button if its the last current selected skin alfalfa
            if (selectedBackgroundIndex == SaveManager.Instance.state.currentBackground) {
                backgroundBuySetText.text = "Current";
                backgroundsCheckButton.GetComponent<Button>().enabled = false;
                backgroundsCheckButton.GetComponent<Image>().color = new Color32(255, 255, 255, 110);
            }
            else {backgroundBuySetText.text = "Set";}
        } else {
            backgroundsCheckButton.GetComponent<Image>().sprite = buttonBuy;
            backgroundBuySetText.text = "Buy:" + backgroundCost[currentIndex].ToString();
            playSoundBackground = "Buy";
            //Camouflage not buyable skins if points are not enough!
            if (SaveManager.Instance.state.energyPoints < backgroundCost[selectedBackgroundIndex]) {
                backgroundsCheckButton.GetComponent<Button>().enabled = false;
                backgroundsCheckButton.GetComponent<Image>().color = new Color32(255, 255, 255, 110);
            }
        }
    }


    //Activated on Buy/Set Skin confirmation button clickers
    public void OnSkinBuySet() {
        // A bought skin is only set. Otherwise BuySkin decides whether the points suffice, and on
        // false nothing changes.
        if (SaveManager.Instance.isSkinBought(selectedSkinIndex) ) {
            SetSkin(selectedSkinIndex);
            Debug.Log("Set Skin");
        }
        else {
            if (SaveManager.Instance.BuySkin(selectedSkinIndex, skinCost[selectedSkinIndex])) {
                Debug.Log("Bought Skin: " + selectedSkinIndex);
                SetSkin(selectedSkinIndex);

                //Paint the bought skin in full colour
                skinsPanel.GetChild(selectedSkinIndex).GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
                //Colour orange skin in skin menu if slight needed orange skin is bought
                GameObject.Find("OrangeSkinImage").GetComponent<Image>().color = SaveManager.Instance.isSkinBought(3) ? new Color(255, 255, 255, 255) : new Color(0, 0, 0, 255);
                //Change the secret Text to actual skin name
                skinsPanel.GetChild(selectedSkinIndex).GetComponentInChildren<Text>().text = skinNames[selectedSkinIndex];
            }
            //notenough money
            else {
                int energyPointsNeeded = skinCost[selectedSkinIndex];
                Debug.Log("Not Enough Energy Points. U need: " + energyPointsNeeded);
            }
        
        }

    }

    //Activated on Buy/Set Background confirmation button clickers
    public void OnBackgroundBuySet() {
        //Call OnBackground method from activators on confirm button click
        if (SaveManager.Instance.isBackgroundBought(selectedBackgroundIndex)) {
            SetBackground(selectedBackgroundIndex);
            Debug.Log("Set Background");
        }
        else {
            if (SaveManager.Instance.BuyBackground(selectedBackgroundIndex, backgroundCost[selectedBackgroundIndex])) {
                Debug.Log("Bought Background: " + selectedBackgroundIndex);
                SetBackground(selectedBackgroundIndex);

                //Paint the bought skin in full colour
                backgroundsPanel.GetChild(selectedBackgroundIndex).GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
                //Change the secret Text to actual skin name
                backgroundsPanel.GetChild(selectedBackgroundIndex).GetComponentInChildren<Text>().text = backgroundNames[selectedBackgroundIndex];
                // Clears the second text that InitShop keeps only for unbought backgrounds.
                backgroundsPanel.GetChild(selectedBackgroundIndex).Find("Text (1)").GetComponent<Text>().text = string.Empty;
            }
            //notenough money
            else {
                int energyPointsNeeded = backgroundCost[selectedBackgroundIndex];
                Debug.Log("Not Enough Energy Points. U need: " + energyPointsNeeded);
            }
        
        }
    }

    //Set skin function to switch back and forth
    private void SetSkin(int index) {
        //Set the purchased skin as current and show, hide artefect
        SaveManager.Instance.state.currentSkin = index;

        if (index == 3) {additionalObject.SetActive(true);} 
        else {additionalObject.SetActive(false);}

        // Stored before the visuals change, so the new skin is saved even if a lookup below fails.
        SaveManager.Instance.SaveOffline();
        //Feedback to user
        skinBuySetText.text = "Current";


        //Sets current skin to purchased skin and disables check button
        player.sprite = skins[index];
        player.gameObject.GetComponent<LineRenderer>().colorGradient = trails[index];
        Debug.Log("sprite: " + skins[index]);
        skinsCheckButton.GetComponent<Button>().enabled = false;
        skinsCheckButton.GetComponent<Image>().color = new Color32(255, 255, 255, 110);
        skinsCheckButton.GetComponent<Image>().sprite = buttonCheck;


        //SAVE to playerprefs C BIG SAVE pls
        SaveManager.Instance.Save();
        Debug.Log("Current skin saved");
    }

    //Set background BACKGROUND function to switch back and forth
    private void SetBackground(int index) {
        //Set the purchased skin as current and show, hide artefect
        SaveManager.Instance.state.currentBackground = index;
        SaveManager.Instance.SaveOffline();
        //Feedback to user
        backgroundBuySetText.text = "Current";


        //Sets current BACKGROUND to purchased BACKGROUND and disables check button
        backgroundMaterial.material = backgrounds[index];
        // Only background 2 turns rain on. isRaining is stored in the state, so Start restores it.
        if (index == 2) {SaveManager.Instance.state.isRaining = true;} else { SaveManager.Instance.state.isRaining = false;}

        //Changw menu pannels texts colour
        for(int i = 0; i < allMenuTint.Length; i++)
        {
            // Same recolour loop as in Start: every Image and Text under each tinted panel.
            foreach (var thing in allMenuTint[i].GetComponentsInChildren<Image>())
            {thing.color = menuTintColor[index];}
            foreach (var textThing in allMenuTint[i].GetComponentsInChildren<Text>())
            {textThing.color = textTintColor[index];}
        }
        //Turn rain on
        rainQuad.SetActive(SaveManager.Instance.state.isRaining);
        //Change the obstacle sprite
        obstSkin = obstacleSkins[index];
        obstacleSpriteBot.sprite = obstacleSkins[index];
        obstacleSpriteTop.sprite = obstacleSkins[index];

        Debug.Log("sprite: " + backgrounds[index]);
        backgroundsCheckButton.GetComponent<Button>().enabled = false;
        backgroundsCheckButton.GetComponent<Image>().color = new Color32(255, 255, 255, 110);
        backgroundsCheckButton.GetComponent<Image>().sprite = buttonCheck;


        //SAVE to playerprefs C BIG SAVE pls
        SaveManager.Instance.Save();
        // Setting a background leaves the blurred material showing. Unblur puts the sharp one
        // back.
        Blur();
        Debug.Log("Current background saved");
    }

    //Activating the back color "refresh" on main method TIMERSCRIPT instant of clicking PLAY button!
    public void Blur() {backgroundMaterial.material = blurredBackgrounds[SaveManager.Instance.state.currentBackground];}
    /// <summary>
    /// Blur and Unblur read the stored currentBackground, not the selected index.
    /// </summary>
    public void Unblur() {backgroundMaterial.material = backgrounds[SaveManager.Instance.state.currentBackground];}


}
