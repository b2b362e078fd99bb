/*
 * Builds the start menu and game scenes in code, as the actions Engine.scenes runs by build index.
 * Make, Label and Press create named objects with components, hang them under a parent, and wire
 * button listeners. Prefab makes template objects that stay out of the scene's root list, and Art
 * makes named placeholder assets. StartMenu and Game then fill the scripts' fields so they refer
 * to each other. Engine.Load builds a scene and only then runs Awake, so every reference below is
 * set before any script's Awake sees it.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built in code as the editor would have saved them: the objects named as the
/// scripts find them, the fields and buttons wired, with blank placeholder art.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Passed first to every UI object so that it carries a RectTransform.
    /// </summary>
    static readonly Type ui = typeof(RectTransform);

    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        var o = new GameObject(name, components);
        // A null parent skips SetParent and leaves the object at the top level.
        if (parent != null) o.transform.SetParent(parent.transform);
        return o;
    }

    /// <summary>
    /// Defaults to empty text for labels whose text the scripts fill in later.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent, ui, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Press(string name, GameObject parent, params Action[] onClick)
    {
        GameObject o = Make(name, parent, ui, typeof(Image), typeof(Button));
        // Listeners are added in argument order, so most buttons play restart.ButtonSound before
        // their action. For example, the Pause Button runs ButtonSound, then Pause.
        foreach (Action call in onClick) o.GetComponent<Button>().onClick.AddListener(call);
        return o;
    }

    /// <summary>An object kept out of the scene, to be instantiated.</summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject o = Make(name, null, components);
        // Taking the template out of Engine.roots keeps it out of Active: it gets no Awake or
        // Update and is not found by name, yet it still exists for copies to be made from it.
        Engine.roots.Remove(o);
        // Zero gravity keeps copies from falling. Every caller includes a Rigidbody2D, which this
        // line needs.
        o.GetComponent<Rigidbody2D>().gravityScale = 0;
        return o;
    }

    static T[] Art<T>(string format, int count) where T : UnityEngine.Object, new()
    {
        // Makes count blank assets named by index: Art<Material>("Background {0}", 5) gives
        // "Background 0" through "Background 4".
        return Enumerable.Range(0, count).Select(i => new T { name = string.Format(format, i) }).ToArray();
    }

    public static void StartMenu()
    {
        GameObject holder = Make("Audio Holder", null);
        // The menu's music source gets a placeholder clip named Music.
        Make("Audio Source", holder, typeof(AudioSource)).GetComponent<AudioSource>().clip = new AudioClip { name = "Music" };
        GameObject canvas = Make("Start Menu Canvas", null, ui, typeof(StartMenuScript));
        var menu = canvas.GetComponent<StartMenuScript>();
        menu.startMenuBestScoreGUI = Label("Best Score Text", canvas);
        // Play sets the music flag first, then switches scenes.
        Press("Play", canvas, menu.MusicSetTrue, menu.PlayButtonSwitchScenes);
    }

    public static void Game()
    {
        // The manager's scripts all sit on this one object; each is fetched below for field wiring
        // and button listeners.
        GameObject manager = Make("GameManager", null, typeof(SaveManager), typeof(GameManagerScript), typeof(GooglePlayScript),
            typeof(GameRestartScript), typeof(AudioManager), typeof(ShopManagerScript), typeof(SendMail), typeof(ShareScript), typeof(DebugScript));
        var save = manager.GetComponent<SaveManager>();
        var game = manager.GetComponent<GameManagerScript>();
        var play = manager.GetComponent<GooglePlayScript>();
        var restart = manager.GetComponent<GameRestartScript>();
        var audio = manager.GetComponent<AudioManager>();
        var shop = manager.GetComponent<ShopManagerScript>();
        // The sound played first by most of the game's buttons.
        Action sound = restart.ButtonSound;

        GameObject quad = Make("Quad", null, typeof(MeshRenderer), typeof(BackgroundScroll));
        GameObject rain = Make("Rain Quad", null, typeof(MeshRenderer), typeof(SecondBackgroundScrollScript));
        // Only the rain quad gets a material here; the main Quad's material is left to the
        // scripts.
        rain.GetComponent<MeshRenderer>().material = new Material { name = "Rain" };
        GameObject player = Make("Player Light", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D),
            typeof(Animator), typeof(LineRenderer), typeof(PlayerScript), typeof(LineRendererScript));
        // Tagged Player, as the scripts identify the player by that tag.
        player.tag = "Player";
        player.transform.position = new Vector3(-2, 0, 0);
        // The player's collider is 0.5 by 0.5, against the obstacles' 1 by 3 below.
        player.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        // A child of the player, passed later to the shop as additionalObject.
        GameObject additional = Make("Additional Object", player);

        // Index 0 is the top obstacle template and index 1 the bottom one; the wiring below relies
        // on that order.
        GameObject[] obstacles = new[] { "Light Obstacle Top", "Light Obstacle Bottom" }.Select(name =>
            Prefab(name, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ObstacleScript))).ToArray();
        foreach (GameObject o in obstacles)
        {
            o.tag = "Obstacles";
            o.GetComponent<BoxCollider2D>().size = new Vector2(1, 3);
        }
        // Only the top template is marked, so its copies know which side they belong to.
        obstacles[0].GetComponent<ObstacleScript>().topObst = true;
        GameObject point = Prefab("Energy Point", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(EnergyPointsScript));
        // A trigger collider, so the player passes through an energy point rather than bouncing
        // off it.
        point.GetComponent<BoxCollider2D>().isTrigger = true;
        point.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);

        GameObject canvas = Make("Canvas", null, ui);
        // The score labels start at "0"; the best-score and energy labels start empty.
        game.myScoreGUI = Label("Score", canvas, "0");
        GameObject tapToJump = Label("Tap To Jump", canvas, "Tap To Jump").gameObject;
        GameObject pauseButton = Press("Pause Button", canvas, sound, restart.Pause);
        // Current Score Canvas is its own root, apart from Canvas, so the two can be shown and
        // hidden separately.
        GameObject currentScore = Make("Current Score Canvas", null, ui);
        game.currentScoreGUI = Label("Current Score", currentScore, "0");

        GameObject gameMenu = Make("Game Menu Canvas", null, ui);
        GameObject menuText = Make("Menu Text", gameMenu, ui);
        game.bestScoreGUI = Label("Best Score", menuText);
        game.energyPointsGUI = Label("Energy Points", menuText);
        GameObject menuButtons = Make("Menu Buttons", gameMenu, ui);
        Press("Restart", menuButtons, sound, restart.Restart);
        Press("Shop", menuButtons, sound, restart.Shop);
        Press("Settings", menuButtons, sound, restart.Settings);
        Press("Support", menuButtons, sound, restart.ShowSupport);
        Press("Achievements", menuButtons, sound, play.ShowAchievementsUI);
        Press("Leaderboard", menuButtons, sound, play.ShowLeaderboardUI);
        Press("Share", menuButtons, sound, manager.GetComponent<ShareScript>().ShareButtonPress);
        // Kept so the Play Games script can reach its sign-in button.
        GameObject googlePlay = Press("Google Play", menuButtons, sound, play.SignIn);

        GameObject pauseMenu = Make("Pause Menu Canvas", null, ui);
        game.pauseBestScoreGUI = Label("Pause Best Score", pauseMenu);
        game.epPauseText = Label("Pause Energy Points", pauseMenu);
        Press("Resume", pauseMenu, sound, restart.Play);
        Press("Pause Restart", pauseMenu, sound, restart.Restart);
        Press("Pause Shop", pauseMenu, sound, restart.Shop);
        Press("Pause Settings", pauseMenu, sound, restart.Settings);
        Press("Pause Support", pauseMenu, sound, restart.ShowSupport);

        GameObject shopPanel = Make("Panel Shop", null, ui);
        game.epShopText = Label("Shop Energy Points", shopPanel);
        GameObject skins = Make("Skins", shopPanel, ui);
        // Ten skin buttons, "Skin 0" to "Skin 9", each with a child label named Text. They get no
        // listeners here.
        for (int i = 0; i < 10; i++) Label("Text", Press("Skin " + i, skins));
        GameObject backgrounds = Make("Backgrounds", shopPanel, ui);
        for (int i = 0; i < 5; i++)
        {
            // Five background buttons, each with two labels, Text and Text (1).
            GameObject background = Press("Background " + i, backgrounds);
            Label("Text", background);
            Label("Text (1)", background);
        }
        Label("TextSkins", shopPanel);
        Label("TextBackgrounds", shopPanel);
        // The two check buttons run the shop action before the sound, the reverse of the other
        // buttons.
        Press("Button Check Skins", shopPanel, shop.OnSkinBuySet, restart.BuyCheckSoundSkin);
        Press("Button Check Backgrounds", shopPanel, shop.OnBackgroundBuySet, restart.BuyCheckSoundBackground);
        // An image with no button.
        Make("OrangeSkinImage", shopPanel, ui, typeof(Image));
        Press("Close Shop", shopPanel, sound, restart.CloseShop);

        GameObject settings = Make("Panel Settings", null, ui);
        audio.soundsSlider = Make("Sounds Slider", settings, ui, typeof(Slider)).GetComponent<Slider>();
        // The slide command in Program reaches these volume setters through onValueChanged.
        audio.soundsSlider.onValueChanged.AddListener(audio.SoundsVolume);
        audio.musicSlider = Make("Music Slider", settings, ui, typeof(Slider)).GetComponent<Slider>();
        audio.musicSlider.onValueChanged.AddListener(audio.MusicVolume);
        Press("Privacy Policy", settings, sound, restart.ShowPrivacyPolicy);
        Press("Sign Out", settings, sound, play.SignOut);
        Press("Reset Save", settings, sound, save.ResetSave);
        Press("Close Settings", settings, sound, restart.CloseSettings);

        GameObject support = Make("Panel Support", null, ui);
        Press("Rate", support, sound, restart.Rate);
        Press("Patreon", support, sound, restart.Patreon);
        Press("Patronite", support, sound, restart.Patronite);
        Press("Email Us", support, sound, manager.GetComponent<SendMail>().EmailUs);
        Press("Close Support", support, sound, restart.CloseSupport);
        GameObject signIn = Make("Panel Sign In", null, ui);
        // Sign In runs the sound, then the sign-in call, then closes its own panel.
        Press("Sign In", signIn, sound, play.SignIn, restart.CloseSignIn);
        Press("Close Sign In", signIn, sound, restart.CloseSignIn);
        GameObject privacyPolicy = Make("Panel Privacy Policy", null, ui);
        Press("Close Privacy Policy", privacyPolicy, sound, restart.ClosePrivacyPolicy);

        // Cross-references between the scripts, set in place of Inspector wiring.
        save.gpGames = play;
        save.gmScript = game;
        game.bottomObstacle = obstacles[1].transform;
        game.topObstacle = obstacles[0].transform;
        game.energyPoint = point.transform;
        game.canvas = canvas;
        game.currentScoreCanvas = currentScore;
        game.saveManager = save;
        game.shop = shop;
        game.obstTop = obstacles[0];
        game.obstBot = obstacles[1];
        // gameMenuUI is not public, so it is set through reflection. The string must match the
        // field's name exactly, or GetField returns null and this line throws.
        typeof(GameManagerScript).GetField("gameMenuUI", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, gameMenu);
        game.playerScript = player.GetComponent<PlayerScript>();
        play.gameRestartScript = restart;
        play.gButton = googlePlay;
        restart.pauseMenu = pauseMenu;
        restart.pauseButton = pauseButton;
        restart.menuText = menuText;
        restart.menuButtons = menuButtons;
        restart.signIn = signIn;
        restart.privacyPolicy = privacyPolicy;
        restart.shopScript = shop;
        // The Inspector's addresses of the two support pages; the rate address is the script's own.
        restart.URL_PATREON = "https://www.patreon.com/";
        restart.URL_PATRONITE = "https://patronite.pl/";
        // Six sounds, each with volume 1, pitch 1 and a clip named after itself.
        audio.sounds = new[] { "PointSound", "JumpSound", "EnergyPointSound", "ButtonSound", "PurchaseSound", "SelectSound" }
            .Select(name => new SoundsScript { name = name, clip = new AudioClip { name = name }, volume = 1f, pitch = 1f }).ToArray();
        // The counts match the shop buttons: five backgrounds with five blurred copies, obstacle
        // skins and tints, and ten player skins and trails for the ten skin buttons.
        shop.backgrounds = Art<Material>("Background {0}", 5);
        shop.blurredBackgrounds = Art<Material>("Background {0} Blurred", 5);
        shop.obstacleSkins = Art<Sprite>("Obstacle {0}", 5);
        shop.skins = Art<Sprite>("Skin {0}", 10);
        shop.trails = Enumerable.Range(0, 10).Select(i => new Gradient()).ToArray();
        // White tints for the menus and black ones for text, five of each.
        shop.menuTintColor = Enumerable.Repeat(new Color(1, 1, 1, 1), 5).ToArray();
        shop.textTintColor = Enumerable.Repeat(new Color(0, 0, 0, 1), 5).ToArray();
        shop.player = player.GetComponent<SpriteRenderer>();
        shop.obstacleSpriteTop = obstacles[0].GetComponent<SpriteRenderer>();
        shop.obstacleSpriteBot = obstacles[1].GetComponent<SpriteRenderer>();
        // The two menus whose tint the shop changes.
        shop.allMenuTint = new[] { gameMenu, pauseMenu };
        shop.buttonCheck = new Sprite { name = "Check" };
        shop.buttonBuy = new Sprite { name = "Buy" };
        shop.rainQuad = rain;
        shop.additionalObject = additional;
        // The player script gets the restart script and the Tap To Jump label built above.
        player.GetComponent<PlayerScript>().gmRestartScript = restart;
        player.GetComponent<PlayerScript>().tapToJump = tapToJump;
    }
}
