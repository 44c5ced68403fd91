// The game's scenes, built from its own classes and wired as the Inspector would, under the names
// the scripts look up. Art and sound are blank placeholders named for what they show or play.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Maps a scene index to its name and builds that scene's objects when the engine calls Build with
/// the index. Each builder creates objects through Make, which places them at the root or under a
/// parent, adds components with Add and fills script fields with placeholder assets from Asset.
/// Fields can be set after AddComponent because the engine holds Awake back while a scene loads,
/// and wakes every script once the builder returns. Objects carry the names and tags that the
/// scripts and the host's commands look up.
/// </summary>
static class Scenes
{
    /// <summary>0 main menu, 1 to 12 levels, 13 to 24 their summaries, 25 help, 26 leaders.</summary>
    public static string Name(int index) =>
        index == 0 ? "Main" : index <= 12 ? "Level" + index : index <= 24 ? "Summary" + (index - 12) : index == 25 ? "Help" : "Leaders";

    /// <summary>
    /// Index 25 gets a camera with the MainCamera script plus HelpController; 26 gets only a bare
    /// camera.
    /// </summary>
    public static void Build(int index)
    {
        if (index == 0) MainMenu();
        else if (index <= 12) Level();
        else if (index <= 24) Summary();
        else
        {
            AddCamera(index == 25);
            if (index == 25) Add<HelpController>("HelpController");
        }
    }

    /// <summary>
    /// A new object starts as a root. Setting a parent moves it from the roots into that parent's
    /// children, and a null parent leaves it a root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        return made;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>
    /// Returns the same object, so a position can be chained onto Make or Add.
    /// </summary>
    static GameObject At(this GameObject made, float x, float y)
    {
        made.transform.position = new Vector3(x, y, 0f);
        return made;
    }

    static void AddCamera(bool withScript)
    {
        // The "MainCamera" tag is what Camera.main searches for.
        GameObject camera = Make("MainCamera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        if (withScript) camera.AddComponent<MainCamera>();
    }

    static void MainMenu()
    {
        GameManager manager = Add<GameManager>("GameManager");
        GameObject view = Make("ScrollView"), content = Make("Content", view);
        manager.levelsScrollBar = Add<Scrollbar>("Scrollbar", view);
        manager.boySelectedImageWithRedFrame = Asset<Sprite>("boySelected");
        manager.girlSelectedImageWithRedFrame = Asset<Sprite>("girlSelected");
        manager.boyNotSelectedImageWithBlackFrame = Asset<Sprite>("boyNotSelected");
        manager.girlNotSelectedImageWithBlackFrame = Asset<Sprite>("girlNotSelected");
        manager.boyButton = Character("Boy", manager.boyNotSelectedImageWithBlackFrame);
        manager.girlButton = Character("Girl", manager.girlNotSelectedImageWithBlackFrame);
        manager.ExitConfirmationPanel = Make("ExitConfirmationPanel");
        manager.ExitConfirmationPanel.SetActive(false);
        // Index 0 is the pause sprite, which the button shows first, and index 1 is the play
        // sprite.
        manager.pauseOrPlayImage = new[] { Asset<Sprite>("pause"), Asset<Sprite>("play") };
        manager.pauseButton = Add<Button>("PauseButton");
        manager.pauseButton.gameObject.AddComponent<Image>().sprite = manager.pauseOrPlayImage[0];
        Add<LevelLabelSelected>("LevelLabelSelected");
        for (int level = 1; level <= 12; level++)
        {
            // Buttons are named Button1 to Button12 and tagged "LevelButton". Each has a Label
            // showing its number and a Lock child.
            GameObject button = Make("Button" + level, content, "LevelButton");
            Add<Text>("Label", button).text = level.ToString();
            Make("Lock", button);
        }

        GameObject nameField = Make("NameField");
        ArabicInputConverts converts = nameField.AddComponent<ArabicInputConverts>();
        nameField.AddComponent<GUIText>();
        converts.inputField = nameField.AddComponent<InputField>();
        Add<Text>("Placeholder", nameField);
        converts.inputField.textComponent = Add<Text>("TypedText", nameField);
        converts.arabicTextOnTop = Add<Text>("ShapedName", nameField);
        // These listeners are what the host's "type" and "enter" commands raise on NameField.
        converts.inputField.onValueChanged.AddListener(converts.GetInputs);
        converts.inputField.onEndEdit.AddListener(converts.GetLastInput);

        LevelLabelsAnimations labels = Add<LevelLabelsAnimations>("LevelLabelsAnimations");
        labels.levelLabelClip = Asset<AnimationClip>("levelLabel");
        labels.imageLabelAnimation = Make("LevelLabelImage");
        labels.imageLabelAnimation.AddComponent<Animation>().clip = labels.levelLabelClip;

        AddCamera(true);
        Add<InternetController>("InternetController");
        // An unset BUNDLE_URL leaves the address empty.
        Add<CachingLoad>("CachingLoad").BundleURL = Environment.GetEnvironmentVariable("BUNDLE_URL") ?? "";
        RedrawMainScene redraw = Add<RedrawMainScene>("RedrawMainScene");
        redraw.scrollView = view;
        redraw.contentPanel = content;
        redraw.scrollBar = manager.levelsScrollBar.gameObject;
    }

    static GameObject Character(string name, Sprite sprite)
    {
        GameObject character = Make(name);
        character.AddComponent<Image>().sprite = sprite;
        character.AddComponent<Animator>();
        return character;
    }

    static void Level()
    {
        AddCamera(false);
        // The ball prefab is made outside the scene through Engine.Prefab, so it runs nothing
        // until BottleManager instantiates it at the controller's position (0, 4).
        Make("BottleController").At(0f, 4f).AddComponent<BottleManager>().ballPrefab = Ball(Engine.Prefab("Ball"));
        PlayerController player = Make("Player").At(0f, -3f).AddComponent<PlayerController>();
        player.gameObject.AddComponent<AudioSource>();
        SpriteRenderer look = player.gameObject.AddComponent<SpriteRenderer>();
        look.sprite = Asset<Sprite>("player");
        look.bounds = new Bounds { extents = new Vector3(0.5f, 0.5f, 0f) };
        player.bulletsHeartingPlayer = Asset<AudioClip>("hit");
        // A second ball, already in the scene, starts at the same spot.
        Ball(Make("Ball")).At(0f, 4f);
        Add<Collider2D>("LooseCollider").gameObject.At(0f, -5f);
        Add<Collider2D>("BottleFieldImage");
        // Defense0, Defense1 and Defense2 get explodeType 0, 1 and 2.
        for (int type = 0; type < 3; type++) Add<DefenseController>("Defense" + type).explodeType = type;
        Add<planeNavigationToDestination>("Plane0").gameObject.At(4f, 0f);
        // Plane1 sits under Plane1Parent and gets type 1.
        planeNavigationToDestination fast = Add<planeNavigationToDestination>("Plane1", Make("Plane1Parent"));
        fast.type = 1;
        fast.gameObject.At(4f, 0f);
        Add<LevelNameAnimationFromTop>("LevelName").gameObject.At(0f, 4.4f);
        Add<HamvyShiftingControll>("Hamvy").gameObject.At(-1f, -4f);
    }

    /// <summary>The ball is tagged "Bullets", the tag the player is hurt by.</summary>
    static GameObject Ball(GameObject ball)
    {
        ball.tag = "Bullets";
        BallController controller = ball.AddComponent<BallController>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<AudioSource>();
        // Four explosion clips, indexed 0 to 3.
        controller.explosionsAudio = Enumerable.Range(0, 4).Select(i => Asset<AudioClip>("explosion" + i)).ToArray();
        controller.explosion = Engine.Prefab("Explosion");
        return ball;
    }

    static void Summary()
    {
        AddCamera(false);
        SummaryScript summary = Add<SummaryScript>("Summary");
        summary.backgroundImageGameObject = Add<SpriteRenderer>("Background");
        summary.TextSummaryGameObject = Add<Image>("SummaryText");
        // Each array has twelve entries: index 0 holds level 1's art, through index 11 for level
        // 12.
        summary.backgroundSprites = Enumerable.Range(1, 12).Select(level => Asset<Sprite>("background" + level)).ToArray();
        summary.TextSummarySprites = Enumerable.Range(1, 12).Select(level => Asset<Sprite>("summaryText" + level)).ToArray();
    }
}
