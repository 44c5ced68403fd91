// One test for each thing the game does, run through the host's scenes and commands as a player
// runs them, then the rules of the save file.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using System.Web;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game with NewGame or Play, drives it with the host's text commands
/// through Run, and reads scene objects by name. The game keeps its state in statics, so the tests
/// depend on the assembly attribute above that runs them one at a time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Holds everything the current game writes to the console. It is replaced on every NewGame, so
    /// checks on output only see text written since the latest start.
    /// </summary>
    StringWriter output = new StringWriter();

    /// <summary>Saves the progress given, forgets it in memory and starts the game on the main menu.</summary>
    void NewGame(int levelReached = 0, int sex = 0, string playerName = null)
    {
        // Each call points the save location at a new, empty temp directory, so no save file from
        // an earlier test is read.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        (GameManager.levelReached, GameManager.sex, GameManager.playerName) = (levelReached, sex, playerName);
        // The save is written before the statics are cleared, so the progress the game shows after
        // Program.Start can only come from loading the file.
        GameManager.SaveDataToFile();
        (GameManager.levelReached, GameManager.sex, GameManager.sceneNumber, GameManager.playerName) = (0, 0, 0, null);
        // These flags are statics and would otherwise carry a paused or open-window state from an
        // earlier test into the Escape handling.
        GameManager.isExitMainSceneOpened = GameManager.isSuccessLevelWindowOPened = BottleManager.isPaused = false;
        // The console is redirected before Program.Start, so all text the new game writes lands in
        // the fresh writer.
        Console.SetOut(output = new StringWriter());
        Program.Start();
    }

    /// <summary>
    /// Saves levelReached as one less than the level to play. The unlock test below shows that this
    /// is enough for that level's label to load. It then clicks the label and waits briefly.
    /// </summary>
    void Play(int level)
    {
        NewGame(level - 1);
        Run($"click LevelLabelSelected Label{level}Stage{level}Selected");
        // Every test that loads a scene makes a short wait like this one before it reads the new
        // scene's objects.
        Run("wait 0.02");
    }

    /// <summary>
    /// Each line is a verb (click, key, mouse, wait, hit, trigger, type or enter) followed by its
    /// arguments, such as an object name, a method name or a number.
    /// </summary>
    static void Run(string line) => Program.Run(line);
    /// <summary>
    /// Looks an object up by name and returns its component of type T. Program.Find is also used on
    /// its own where the object or its transform is needed.
    /// </summary>
    static T Get<T>(string name) => Program.Find(name).GetComponent<T>();
    /// <summary>
    /// Reads the save file back through the scene's GameManager, so a test can clear the statics
    /// and then see what the file held.
    /// </summary>
    static void LoadSave() => Get<GameManager>("GameManager").LoadSavedDataFromFile();

    [Fact]
    public void MainMenuRestoresProgressAndDropsAManagerWithoutScrollbar()
    {
        // With levelReached 5 and sex 2 saved, the menu is expected to set the scrollbar to
        // 0.66543 and show the girl's frame as selected.
        NewGame(levelReached: 5, sex: 2);
        Assert.Equal(0.66543f, Get<Scrollbar>("Scrollbar").value);
        // With levelReached 5, child 1 of the buttons for levels 1 to 6 is hidden and shown for
        // levels 7 to 12. So the level after the one reached counts as open.
        for (int level = 1; level <= 12; level++)
            Assert.Equal(level > 6, Program.Find("Button" + level).transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("girlSelected", Get<Image>("Girl").sprite.name);
        // A GameManager added while one exists must remove itself. Its reference then compares
        // equal to null, while the first manager stays.
        GameManager second = new GameObject("SecondManager").AddComponent<GameManager>();
        Assert.True(second == null);
        Assert.True(Get<GameManager>("GameManager") != null);
    }

    /// <summary>
    /// Each row runs in its own new game, so the scrollbar value comes only from the levelReached
    /// loaded from the save.
    /// </summary>
    [Theory]
    [InlineData(2, 1f)]
    [InlineData(8, 0.331f)]
    [InlineData(9, 0f)]
    public void MainMenuScrollsToTheRowOfTheNextLevel(int levelReached, float value)
    {
        NewGame(levelReached);
        Assert.Equal(value, Get<Scrollbar>("Scrollbar").value);
    }

    [Fact]
    public void ChoosingACharacterSwapsFramesAndStopsAnimators()
    {
        NewGame();
        // The boy's animator runs until a choice is made. Picking either character stops both
        // animators.
        Assert.True(Get<Animator>("Boy").enabled);
        Run("click GameManager BoyClicked");
        // The boy gives sex 1 and PlayerType 0, the girl gives sex 2 and PlayerType 1. Each choice
        // swaps both frames to their selected or not-selected sprites.
        Assert.Equal(("boySelected", "girlNotSelected", 1, 0), (Get<Image>("Boy").sprite.name, Get<Image>("Girl").sprite.name, GameManager.sex, GameManager.PlayerType));
        Assert.False(Get<Animator>("Boy").enabled || Get<Animator>("Girl").enabled);
        Run("click GameManager GirlClicked");
        Assert.Equal(("boyNotSelected", "girlSelected", 2, 1), (Get<Image>("Boy").sprite.name, Get<Image>("Girl").sprite.name, GameManager.sex, GameManager.PlayerType));
    }

    [Fact]
    public void OnlyUnlockedLevelsLoadUnlessCheatLevelsIsSet()
    {
        // levelReached 1 lets label 2 load but not label 3. For the locked label the loaded scene
        // stays at 0.
        NewGame(levelReached: 1);
        Run("click LevelLabelSelected Label3Stage3Selected");
        Assert.Equal(0, Application.loadedLevel);
        Run("click LevelLabelSelected Label2Stage2Selected");
        Assert.Equal((2, 2), (Application.loadedLevel, GameManager.sceneNumber));
        NewGame();
        // cheatLevels lifts the lock, so level 12 loads with nothing reached.
        Get<LevelLabelSelected>("LevelLabelSelected").cheatLevels = true;
        Run("click LevelLabelSelected Label12Stage12Selected");
        Assert.Equal(12, Application.loadedLevel);
    }

    [Fact]
    public void EscapeTogglesTheExitPanelPausesLevelsAndLeavesHelp()
    {
        NewGame();
        // Escape toggles this panel, and the pause button's sprite switches between play and pause
        // with it.
        GameObject panel = Program.Find("ExitConfirmationPanel");
        Run("key escape");
        Assert.Equal((true, "play"), (panel.activeSelf, Get<Image>("PauseButton").sprite.name));
        Run("key escape");
        Assert.Equal((false, "pause"), (panel.activeSelf, Get<Image>("PauseButton").sprite.name));

        // Inside a level, Escape pauses and sets the time scale to 0. A pointer move and a second
        // of waiting then leave the player at (0, -3, 0) and the plane where it was.
        Play(1);
        Run("key escape");
        Vector3 plane = Program.Find("Plane0").transform.position;
        Run("mouse 720 640");
        Run("wait 1");
        Assert.Equal((true, 0f), (BottleManager.isPaused, Time.timeScale));
        Assert.Equal(new Vector3(0f, -3f, 0f), Program.Find("Player").transform.position);
        Assert.Equal(plane, Program.Find("Plane0").transform.position);
        // A second Escape resumes the game. The pointer move made during the pause then takes
        // effect (x 2.3125, as in the pointer test), and the plane moves again.
        Run("key escape");
        Run("wait 0.1");
        Assert.Equal((false, 1f, 2.3125f), (BottleManager.isPaused, Time.timeScale, Program.Find("Player").transform.position.x));
        Assert.NotEqual(plane, Program.Find("Plane0").transform.position);

        // With the success window flagged open, Escape reloads scene 1, destroys the old player
        // and clears the flag.
        GameManager.isSuccessLevelWindowOPened = true;
        GameObject player = Program.Find("Player");
        Run("key escape");
        Assert.True(player == null);
        Assert.Equal((1, false), (Application.loadedLevel, GameManager.isSuccessLevelWindowOPened));

        // From the help scene, Escape goes back to scene 0 and resets sceneNumber to 0.
        Run("click GameManager LoadHelpScene");
        Run("key escape");
        Assert.Equal((0, 0), (Application.loadedLevel, GameManager.sceneNumber));
    }

    [Fact]
    public void ExitPanelHidesAndExitGameQuits()
    {
        NewGame();
        bool quit = false;
        // ExitGame is observed through Application.quitting. The handler is removed before the
        // assertion, so later games do not keep it.
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Run("key escape");
        // Closing the panel hides it, clears isExitMainSceneOpened and puts the pause sprite back.
        Run("click GameManager hideConfirmationExitPanel");
        Assert.Equal((false, false, "pause"), (Program.Find("ExitConfirmationPanel").activeSelf, GameManager.isExitMainSceneOpened, Get<Image>("PauseButton").sprite.name));
        Run("click GameManager ExitGame");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void LevelResultsMoveBetweenScenesAndSave()
    {
        NewGame(levelReached: 5);
        // ScoreChange adds its argument to the current score: 10 and then 5 give 15 more.
        int score = GameManager.getCurrentScore();
        Run("click GameManager ScoreChange 10");
        Run("click GameManager ScoreChange 5");
        Assert.Equal(score + 15, GameManager.getCurrentScore());
        // With sceneNumber 3, levelReachedChange leaves levelReached at 5 but sets sceneNumber to
        // 15. With 7 it gives 7 and 19, so sceneNumber ends 12 above the scene played.
        GameManager.sceneNumber = 3;
        Run("click GameManager levelReachedChange");
        Assert.Equal((5, 15), (GameManager.levelReached, GameManager.sceneNumber));
        GameManager.sceneNumber = 7;
        Run("click GameManager levelReachedChange");
        // Clearing levelReached before LoadSave shows that the 7 came from the file, so
        // levelReachedChange saved it.
        GameManager.levelReached = 0;
        LoadSave();
        Assert.Equal((7, 19), (GameManager.levelReached, GameManager.sceneNumber));
        // moveToSummaryLevel loads the scene numbered by sceneNumber, here 19.
        Run("click GameManager moveToSummaryLevel");
        Assert.Equal(19, Application.loadedLevel);

        // Retrying reloads scene 4 and saves isRetryLevel as true. Moving on loads scene 5 and
        // saves the flag as false.
        GameManager.sceneNumber = 4;
        Run("click GameManager levelFailedSaveAndRetryLevel");
        GameManager.isRetryLevel = false;
        LoadSave();
        Assert.Equal((4, true), (Application.loadedLevel, GameManager.isRetryLevel));
        Run("click GameManager moveToNextLevelScene");
        LoadSave();
        Assert.Equal((5, false), (Application.loadedLevel, GameManager.isRetryLevel));

        (BottleManager.isPaused, PlayerController.allowPlayerMovement) = (true, false);
        // On its way back to scene 0, saveAndReturnToMainScene also unpauses and lets the player
        // move again.
        Run("click GameManager saveAndReturnToMainScene");
        Assert.Equal((0, 0, false, true), (Application.loadedLevel, GameManager.sceneNumber, BottleManager.isPaused, PlayerController.allowPlayerMovement));

    }

    [Fact]
    public void SummaryShowsItsLevelsSpritesAndItsButtonsMoveOn()
    {
        // Each button is tried in a fresh game because the click leaves the summary scene. With
        // levelReached 4, scene 16 shows background and summary text number 4. The three buttons
        // lead to scenes 0, 5 and 26.
        foreach (var (button, scene) in new[] { ("ReturnToMainScene", 0), ("GoToNextScene", 5), ("GoToSummaryLeadersScene", 26) })
        {
            NewGame(levelReached: 4);
            GameManager.sceneNumber = 16;
            Run("click GameManager moveToSummaryLevel");
            Run("wait 0.02");
            Assert.Equal(("background4", "summaryText4"), (Get<SpriteRenderer>("Background").sprite.name, Get<Image>("SummaryText").sprite.name));
            Run("click Summary " + button);
            Assert.Equal(scene, Application.loadedLevel);
        }
    }

    [Fact]
    public void HelpLoadsThreeWaysAndReturnsHome()
    {
        NewGame();
        // All three load commands reach scene 25 with a camera aspect of 0.6. The way back is
        // either the help controller or the main camera.
        foreach (var (load, back) in new[] { ("LoadHelpScene", "HelpController ReturnToHome"), ("LoadHelpSceneTestAgain", "MainCamera ReturnToMainScene"), ("LoadHelpSceneTestAgainAgain", "HelpController ReturnToHome") })
        {
            Run("click GameManager " + load);
            Run("wait 0.02");
            Assert.Equal((25, 25, 0.6f), (Application.loadedLevel, GameManager.sceneNumber, Camera.main.aspect));
            Run("click " + back);
            Assert.Equal(0, Application.loadedLevel);
            // Waits after returning, so the menu's objects exist before the next load click.
            Run("wait 0.02");
        }
    }

    [Fact]
    public void SharingOpensTheLinkOnADeviceAndRunsScriptOnTheWeb()
    {
        NewGame();
        // The device id is restored afterwards because later tests read it. With it set to n/a,
        // openScoresPage writes an ExternalEval call instead of opening a link, and both calls
        // show up in the captured output.
        string device = SystemInfo.deviceUniqueIdentifier;
        Run("click GameManager shareGameViaTwitter");
        SystemInfo.deviceUniqueIdentifier = "n/a";
        Run("click GameManager openScoresPage");
        SystemInfo.deviceUniqueIdentifier = device;
        Assert.Contains("Application.OpenURL https://twitter.com/@examplegames", output.ToString());
        Assert.Contains("Application.ExternalEval window.open('http://games.example/sk/highScores.html'", output.ToString());
    }

    [Fact]
    public void NameFieldShowsShapedArabicAndSavesOnEndEdit()
    {
        NewGame();
        // With no saved name, the third Text under NameField shows the device name.
        Assert.Equal(SystemInfo.deviceName, Program.Find("NameField").GetComponentsInChildren<Text>()[2].text);
        NewGame(playerName: "Sami");
        Text[] texts = Program.Find("NameField").GetComponentsInChildren<Text>();
        Assert.Equal("Sami", texts[2].text);
        // Typing this text makes both the field and its shown text equal
        // GameManager.success_send_score. On Enter that value is saved as playerName and the typed
        // text as playerNameInverted.
        Run("type NameField تم ارسال رصيدك بنجاح");
        Assert.Equal((GameManager.success_send_score, GameManager.success_send_score), (Get<GUIText>("NameField").text, texts[2].text));
        Run("enter NameField");
        GameManager.playerName = GameManager.playerNameInverted = null;
        LoadSave();
        Assert.Equal((GameManager.success_send_score, "تم ارسال رصيدك بنجاح"), (GameManager.playerName, GameManager.playerNameInverted));
        // Typing nothing and pressing Enter keeps the name saved before.
        Run("type NameField");
        Run("enter NameField");
        Assert.Equal(GameManager.success_send_score, GameManager.playerName);
    }

    [Fact]
    public void PlayerFollowsThePointerWithinTheScreenAndSoundsWhenHit()
    {
        Play(1);
        // A pointer x of 540 puts the player at x 1.40625, and 720 puts it at 2.3125.
        Run("mouse 540 640");
        Assert.Equal(1.40625f, Program.Find("Player").transform.position.x);
        Run("mouse 720 640");
        Assert.Equal(2.3125f, Program.Find("Player").transform.position.x);
        // Being hit by the ball sets the player's clip to hit and starts playing it.
        Run("hit Player Ball");
        Assert.Equal(("hit", true), (Get<AudioSource>("Player").clip.name, Get<AudioSource>("Player").isPlaying));
    }

    [Fact]
    public void BallFallsSoundsOnHitsAndIsReplacedWhenLost()
    {
        Play(1);
        GameObject ball = Program.Find("Ball");
        Assert.False(ball.GetComponent<Rigidbody2D>().isKinematic);
        // Each collider the ball hits selects its own explosion clip. Defense1 instead spawns an
        // Explosion clone.
        foreach (var (other, clip) in new[] { ("Defense0", "explosion0"), ("Defense2", "explosion1"), ("Player", "explosion2"), ("BottleFieldImage", "explosion3") })
        {
            Run($"hit Ball {other}");
            Assert.Equal(clip, ball.GetComponent<AudioSource>().clip.name);
        }
        Run("hit Ball Defense1");
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        // Entering LooseCollider destroys the ball, and a new clone appears that is not kinematic.
        Run("trigger Ball LooseCollider");
        Run("wait 0.02");
        Assert.True(ball == null);
        Assert.False(Program.Find("Ball(Clone)").GetComponent<Rigidbody2D>().isKinematic);
    }

    [Fact]
    public void PlanesFlyDownLeftFromAWholeRowAndExpire()
    {
        Play(1);
        Transform slow = Program.Find("Plane0").transform, fast = Program.Find("Plane1").transform;
        GameObject fastParent = Program.Find("Plane1Parent");
        // Both start at x 4 and fly at 45 degrees, so y plus the distance flown is the row.
        float row = slow.position.y + 4f - slow.position.x;
        // The row must lie between 0 and 4 and be a whole number to three decimals.
        Assert.InRange(row, -0.001f, 4.001f);
        Assert.Equal(Math.Round(row), row, 3);
        // Plane1 has flown three times as far as Plane0 from x 4, so it moves three times as fast.
        Assert.Equal(3f * (4f - slow.position.x), 4f - fast.position.x, 3);
        // Around 2.5 seconds the fast plane turns. Half a second later its z angle is 145 and it
        // is moving right.
        Run("wait 2.5");
        float turnedAt = fast.position.x;
        Run("wait 0.5");
        Assert.Equal((145f, true), (fast.eulerAngles.z, fast.position.x > turnedAt));
        // After another 1.1 seconds the fast plane and its parent are gone while the slow one
        // remains. One more second removes the slow one.
        Run("wait 1.1");
        Assert.True(fastParent == null && fast == null && slow != null);
        Run("wait 1");
        Assert.True(slow == null);
    }

    [Fact]
    public void LevelNameSlidesDownWaitsAndRisesOutOfSight()
    {
        Play(1);
        GameObject banner = Program.Find("LevelName");
        // The banner settles between y 3.38 and 3.4 by 1.1 seconds and is still there at 4.6. By
        // 5.6 seconds it is hidden at y 4.2 or higher.
        Run("wait 1.1");
        Assert.InRange(banner.transform.position.y, 3.38f, 3.4f);
        Run("wait 3.5");
        Assert.True(banner.activeSelf);
        Assert.InRange(banner.transform.position.y, 3.38f, 3.4f);
        Run("wait 1");
        Assert.False(banner.activeSelf);
        Assert.True(banner.transform.position.y >= 4.2f);
    }

    [Fact]
    public void LevelLabelAnimationPlaysItsClipOnlyWithALabelObject()
    {
        NewGame();
        // The click plays the label image's Animation. With imageLabelAnimation set to null, the
        // second click must not log any exception.
        Run("click LevelLabelsAnimations PlayStageLabelAnimation");
        Assert.True(Get<Animation>("LevelLabelImage").isPlaying);
        Get<LevelLabelsAnimations>("LevelLabelsAnimations").imageLabelAnimation = null;
        Run("click LevelLabelsAnimations PlayStageLabelAnimation");
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void CharacterShiftStaysWithinOneFrameStep()
    {
        Play(1);
        // One second in, Hamvy's x must stay within 0.02 above -1.
        Run("wait 1");
        Assert.InRange(Program.Find("Hamvy").transform.position.x, -1f, -1f + 0.02f);
    }

    [Fact]
    public void AssetBundleLoadsFromAFileUrlAndLogsAMissingOne()
    {
        // An empty temp file serves as the bundle. Its file URI is passed through BUNDLE_URL, and
        // a missing path must log "Could not find file". The variable is cleared at the end for
        // later games.
        string bundle = Path.GetTempFileName();
        foreach (var (url, logged) in new[] { (bundle, false), (bundle + ".missing", true) })
        {
            Environment.SetEnvironmentVariable("BUNDLE_URL", new Uri(url).AbsoluteUri);
            NewGame();
            Run("wait 0.1");
            Assert.Equal(logged, output.ToString().Contains("Could not find file"));
        }
        Environment.SetEnvironmentVariable("BUNDLE_URL", null);
    }

    [Fact]
    public async Task RegistrationReachesTheServerThroughTheProxySetting()
    {
        // Port 0 lets the system choose a free port. As the proxy target, the listener receives
        // the game's request line with the full URL in it.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        IWebProxy proxy = HttpClient.DefaultProxy;
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        (string device, string system) = (SystemInfo.deviceUniqueIdentifier, SystemInfo.operatingSystem);
        (SystemInfo.deviceUniqueIdentifier, SystemInfo.operatingSystem) = ("registration-test", "Linux 6.18.44 #1 SMP (aarch64)");
        NewGame();
        // An earlier test's registration may still be on its way: wait for this game's own.
        string request = "";
        // Accepts connections until the request line carries this test's device id. Each accept
        // waits at most 10 seconds, otherwise WaitAsync throws a TimeoutException.
        while (!request.Contains("DeviceId=registration-test&"))
        {
            using TcpClient client = await listener.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(10));
            // Only the request line is read; the rest of the request is ignored.
            request = new StreamReader(client.GetStream()).ReadLine();
        }
        (HttpClient.DefaultProxy, SystemInfo.deviceUniqueIdentifier, SystemInfo.operatingSystem) = (proxy, device, system);
        listener.Stop();
        Assert.Contains("GET http://games.example/games/insertUsers.php?UserName=player6&DeviceId=registration-test"
            + "&DeviceType=Desktop&OperatingSystem=", request);
        // Decoding the query checks that the operating system string, with its spaces and symbols,
        // comes back unchanged.
        Assert.Equal("Linux 6.18.44 #1 SMP (aarch64)", HttpUtility.ParseQueryString(new Uri(request.Split(' ')[1]).Query)["OperatingSystem"]);
    }

    [Fact]
    public void SaveFileRoundTripsEverySavedField()
    {
        // Every saved field is set, saved, cleared and loaded back into the fresh temp directory.
        NewGame();
        (GameManager.score, GameManager.levelReached, GameManager.lastImageIndexShown, GameManager.sex) = (120, 7, 3, 1);
        (GameManager.isRetryLevel, GameManager.playerName, GameManager.playerNameInverted, GameManager.deviceId) = (true, "name", "eman", "device");
        GameManager.SaveDataToFile();
        (GameManager.score, GameManager.levelReached, GameManager.lastImageIndexShown, GameManager.sex) = (0, 0, 0, 0);
        (GameManager.isRetryLevel, GameManager.playerName, GameManager.playerNameInverted, GameManager.deviceId) = (false, null, null, null);
        LoadSave();
        Assert.Equal((120, 7, 3, 1, true, "name", "eman", "device"), (GameManager.score, GameManager.levelReached, GameManager.lastImageIndexShown,
            GameManager.sex, GameManager.isRetryLevel, GameManager.playerName, GameManager.playerNameInverted, GameManager.deviceId));
    }

    /// <summary>
    /// A serializable type other than the save's own, written under the save file's name.
    /// </summary>
    [Serializable]
    class NotPlayerData
    {
        public int levelReached = 12;
    }

    [Fact]
    public void SaveFileHoldingAnotherTypeIsRefused()
    {
        NewGame(levelReached: 2);
        using (FileStream file = File.Create(Application.persistentDataPath + "/playerInfo.dat"))
            new BinaryFormatter().Serialize(file, new NotPlayerData());
        // Loading it must throw and leave levelReached at the 2 that the game loaded at start.
        Assert.Throws<SerializationException>(LoadSave);
        Assert.Equal(2, GameManager.levelReached);
    }
}
