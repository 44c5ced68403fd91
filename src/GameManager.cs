/*
 * Keeps the player's progress and current scene in static fields that every scene reads and
 * writes, saves them to a binary file in the app's persistent data folder, and moves between
 * scenes. On the main scene, Start loads the saved file, then scrolls the level list, unlocks
 * level buttons and restores the chosen character from that data. Levels use scene numbers 1 to
 * 12, and the summary shown after finishing a level is that level number plus 12. Scene 25 is the
 * help scene. Update turns the Escape key into pause, reload, return-home or exit-panel actions
 * depending on the current scene number.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System;

using System.IO;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ArabicSupport;

public class GameManager : MonoBehaviour
{









    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    private static bool isCreated; 
    public GUIText hintSexSelectionTextObject;
    public GameObject boyButton;
    public GameObject girlButton;
    public Scrollbar levelsScrollBar;

    /// <summary>
    /// Set to 0 by BoyClicked and 1 by GirlClicked; unlike sex it is not saved to the file.
    /// </summary>
    public static int PlayerType;

    /// <summary>
    /// Index of the scene currently loaded: 0 is the main scene, 1 to 12 are levels, 13 to 24 are
    /// summaries (level + 12) and 25 is help. Update chooses the Escape behaviour from this value.
    /// </summary>
    public static int sceneNumber;
    public static int score;
    /// <summary>
    /// Highest level completed, used to unlock level buttons and the level selection checks. 0
    /// means no level is completed yet.
    /// </summary>
    public static int levelReached;

    public static int lastImageIndexShown;

    /// <summary>
    /// 1 means the boy is chosen and 2 means the girl. The default 0 means no choice yet, so
    /// selectPlayerImageAsLastSelected changes nothing.
    /// </summary>
    public static int sex;

    public static bool isRetryLevel;

    public static string playerName;
    public static string playerNameInverted;
    public static string deviceId;


    public Sprite girlSelectedImageWithRedFrame;
    public Sprite boySelectedImageWithRedFrame;

    public Sprite girlNotSelectedImageWithBlackFrame;
    public Sprite boyNotSelectedImageWithBlackFrame;

    public GameObject ExitConfirmationPanel;


    /// <summary>
    /// When true, Escape reloads the current level scene instead of pausing it, and the flag is
    /// cleared first.
    /// </summary>
    public static bool isSuccessLevelWindowOPened;


    public Button pauseButton;
    /// <summary>
    /// Tracks whether the exit confirmation panel is shown, so showExitPanelOnMainScene can toggle
    /// it.
    /// </summary>
    public static bool isExitMainSceneOpened;

    /// <summary>
    /// Index 0 is shown while the exit panel is hidden and index 1 while it is open, so the array
    /// needs at least two sprites.
    /// </summary>
    public Sprite[] pauseOrPlayImage;


    /// <summary>
    /// DontDestroyOnLoad keeps this manager's GameObject alive across scene loads. The loop then
    /// removes every GameManager component that has no scroll bar assigned, which may include this
    /// one, so the copy from the main scene is the one that stays.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this);
        GameManager[] managers = GameObject.FindObjectsOfType(typeof(GameManager)) as GameManager[];

         foreach (GameManager manager in managers)
         {
             print("scrollbar: "+manager.levelsScrollBar);
             if(manager.levelsScrollBar==null){
                 Debug.Log("It is null..............");
                 DestroyImmediate (manager);
             }

         }
         print("array of game managers: "+managers.Length);
    }

    void Start()
    {
        PlayerController.allowPlayerMovement = true;
        LoadSavedDataFromFile();
        // Picks one of four scroll positions, three levels per page. For example, levelReached 4
        // gives 5, which falls in 4 to 6 and sets the value to 0.66543. Any value from 10 up
        // scrolls to 0.
        int levelNumberToAddToScrollBar = levelReached+1;
        
        if (levelNumberToAddToScrollBar <= 3) {
            levelsScrollBar.value = 1f;
        } else if (levelNumberToAddToScrollBar > 3 && levelNumberToAddToScrollBar <= 6) {
            levelsScrollBar.value = 0.66543f;
        } else if (levelNumberToAddToScrollBar > 6 && levelNumberToAddToScrollBar <= 9) {
            levelsScrollBar.value = 0.331f;
        } else  {
            levelsScrollBar.value = 0f;
        }

        // Both calls depend on LoadSavedDataFromFile having run first, since they read
        // levelReached and sex.
        levelDrawLockOnNumberButton();
        selectPlayerImageAsLastSelected();

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            print("A key or mouse click has been detected: " + (Input.GetKeyDown(KeyCode.Escape)) + ", scene number: " + sceneNumber);
            Cursor.visible = (true);
            // Scenes 13 and above (summaries, help) save and go home. Levels 1 to 12 toggle pause
            // through the BottleManager on the object named BottleController, so that object must
            // exist in each level scene.
            if (sceneNumber > 0) {
                if (isSuccessLevelWindowOPened == true) {
                    print("sceneNumber  " + sceneNumber);
                    isSuccessLevelWindowOPened = false;
                    Application.LoadLevel(sceneNumber);
                } else {
                    if(sceneNumber > 12){
                       saveAndReturnToMainScene(); 
                    }else{
                    GameObject.Find("BottleController").GetComponent<BottleManager>().pauseOrUnPauseGame();
                    }
                    
                }

            } else {
                showExitPanelOnMainScene();
            }
        }



    }

    /// <summary>
    /// Toggles the panel. A second Escape or call hides it again and restores the first pause
    /// sprite.
    /// </summary>
    public void showExitPanelOnMainScene()
    {
        if (isExitMainSceneOpened)
        {
            hideConfirmationExitPanel();
        }
        else
        {
            ExitConfirmationPanel.SetActive(true);
            isExitMainSceneOpened = true;
            pauseButton.GetComponent<Image>().sprite = pauseOrPlayImage[1];  
        }
    }





	/// <summary>
	/// Updates both button sprites, so only one character shows the red selected frame, and stops
	/// the button animations. The choice is written to disk only at the next SaveDataToFile.
	/// </summary>
	public void BoyClicked()
	{
        Debug.Log("Boy Image Clicked");
		PlayerType = 0;
        boyButton.GetComponent<Image>().sprite = boySelectedImageWithRedFrame;
        girlButton.GetComponent<Image>().sprite = girlNotSelectedImageWithBlackFrame;
        sex = 1;
        disableAnimationOnGirlAndBoyButtons();
    }

    public void GirlClicked()
    {
        
        Debug.Log("Girl Image Clicked");
        PlayerType = 1 ;

        girlButton.GetComponent<Image>().sprite = girlSelectedImageWithRedFrame;
        boyButton.GetComponent<Image>().sprite = boyNotSelectedImageWithBlackFrame;
        sex = 2;
        disableAnimationOnGirlAndBoyButtons();
    }

   
    public void disableAnimationOnGirlAndBoyButtons()
    {
        boyButton.GetComponent<Animator>().enabled = false;
        girlButton.GetComponent<Animator>().enabled = false;
    }


	/// <summary>
	/// FileMode.Create overwrites any earlier save. Every field of PlayerData is copied from the
	/// statics here, so a new field has to be added both here and in LoadSavedDataFromFile.
	/// </summary>
	public static void SaveDataToFile()
	{
		
		BinaryFormatter bf = new BinaryFormatter ();

        FileStream file = File.Open(Application.persistentDataPath+"/playerInfo.dat", FileMode.Create );

        print("saving to:..."+Application.persistentDataPath);

        PlayerData playerData = new PlayerData();
        playerData.score = score;
        playerData.levelReached = levelReached;
        playerData.lastImageIndexShown = lastImageIndexShown;

        playerData.sex = sex;

        playerData.isRetryLevel = isRetryLevel;

        playerData.playerName = playerName;
        playerData.playerNameInverted = playerNameInverted;
        playerData.deviceId = deviceId;
        print("data playerData.playerName: "+playerData.playerName+"  ,playerNameInverted: "+playerData.playerNameInverted);
        // Sets the Mono runtime variable before serializing. Loading sets it the same way before
        // deserializing.
        System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
        bf.Serialize(file, playerData);
        file.Close();
	}

    /// <summary>
    /// When no save file exists, nothing is loaded and the statics keep their current values, which
    /// on a first run are the type defaults.
    /// </summary>
    public void LoadSavedDataFromFile()
    {
        PlayerData loadedplayerData;

        if (System.IO.File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {
            BinaryFormatter bf2 = new BinaryFormatter();
            // The binder accepts only PlayerData, so a file naming any other type makes
            // Deserialize throw a SerializationException.
            bf2.Binder = new PlayerDataBinder();

            FileStream fileAgain = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
            System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            // The finally block closes the stream even when deserialization throws. The exception
            // then leaves this method and Start.
            try {
                loadedplayerData = (PlayerData)bf2.Deserialize(fileAgain);
            } finally {
                fileAgain.Close();
            }

            score = loadedplayerData.score;
            levelReached = loadedplayerData.levelReached;

            lastImageIndexShown = loadedplayerData.lastImageIndexShown;

            sex = loadedplayerData.sex;
            isRetryLevel = loadedplayerData.isRetryLevel;

            playerName = loadedplayerData.playerName;
            playerNameInverted = loadedplayerData.playerNameInverted;
            deviceId = loadedplayerData.deviceId;

        }
    }
		

	public static void ScoreChange(int changedScore)
	{

        score += changedScore;

	}

    public static int getCurrentScore()
    {
        return score;
    }

	/// <summary>
	/// levelReached only ever grows: with levelReached 2 and sceneNumber 3 it becomes 3. Adding 12
	/// then moves sceneNumber to the summary scene, for example 15, which moveToSummaryLevel loads.
	/// This method saves the file but does not load a scene itself.
	/// </summary>
	public static void levelReachedChange()
	{
        print(".....levelReachedChange....levelReachedChange :"+levelReached+", with "+sceneNumber);
        isRetryLevel = false;
		if (levelReached < sceneNumber) {
			levelReached = sceneNumber;
		}
        sceneNumber += 12;

		SaveDataToFile ();

	}

    public static void moveToSummaryLevel(){
        print("moveToSummaryLevel: "+ sceneNumber);
        SaveDataToFile();
        Application.LoadLevel(sceneNumber);
    }

    /// <summary>
    /// Reloads the same level scene with isRetryLevel saved as true.
    /// </summary>
    public static void levelFailedSaveAndRetryLevel()
    {
        print("levelFailedSaveAndRetryLevel,scene: " + sceneNumber);
        isRetryLevel = true;
        SaveDataToFile();
        Application.LoadLevel(sceneNumber);
    }

    /// <summary>
    /// Moves to the next scene number. This expects sceneNumber to hold a level number, not a
    /// summary number.
    /// </summary>
    public static void moveToNextLevelScene()
    {
        isRetryLevel = false;

        sceneNumber ++;
        SaveDataToFile();
        Application.LoadLevel(sceneNumber);
    }
    /// <summary>
    /// Resets sceneNumber to 0 before saving, so the saved file and the Escape handling both treat
    /// the game as being on the main scene.
    /// </summary>
    public static void saveAndReturnToMainScene()
    {
        sceneNumber = 0;
        isRetryLevel = false;

        SaveDataToFile();
        PlayerController.allowPlayerMovement = true;
        BottleManager.isPaused = false;
        Application.LoadLevel(0);
        PlayerController.allowPlayerMovement = true;
        BottleManager.isPaused = false;
    }

    public void LoadHelpScene()
    {
        print("load help scnen.");
        // A sceneNumber above 12 makes Escape in the help scene save and return to the main scene.
        // The next two methods do the same, one loading the scene by its name.
        sceneNumber = 25;
        Application.LoadLevel(25);
        
    }           

    public void LoadHelpSceneTestAgain()
    {
        print("load help scnen.");
        sceneNumber = 25;
        Application.LoadLevel("Help");

    }   

    public void LoadHelpSceneTestAgainAgain()
    {
        print("load help scnen.");
        sceneNumber = 25;
        Application.LoadLevel(sceneNumber);

    }    


    public void ExitGame()
    {
        Application.Quit();
    }

    public void hideConfirmationExitPanel()
    {
        ExitConfirmationPanel.SetActive(false);
        isExitMainSceneOpened = false;
        pauseButton.GetComponent<Image>().sprite = pauseOrPlayImage[0];
    }
    
    public void shareGameViaFaceBook()
    {
        // A device identifier of "n/a" is treated as a browser build, where ExternalEval opens the
        // page through JavaScript. Other platforms use OpenURL.
        if (SystemInfo.deviceUniqueIdentifier == "n/a") // PC
        {
            Application.ExternalEval("window.open('https://www.facebook.com/examplegames','إلعب قاوم')");
        }
        else // mobile
        {
            Application.OpenURL("https://www.facebook.com/examplegames");
        } 

    }

    public void shareGameViaTwitter()
    {
        
        if (SystemInfo.deviceUniqueIdentifier == "n/a") // PC
        {
            Application.ExternalEval("window.open('https://twitter.com/@examplegames','إلعب قاوم')");
        }
        else // mobile
        {
            Application.OpenURL("https://twitter.com/@examplegames");
        }
    } 

    public static string score_process_url = "http://games.example/sk/processGameResults.php";
    public static string score_view_url = "http://games.example/sk/highScores.html";
    public static string success_send_score="ﺡﺎﺠﻨﺑ ﻙﺪﻴﺻﺭ ﻝﺎﺳﺭﺍ ﻢﺗ";

    public static string fail_send_score=".ﺔﻜﺒﺸﻟﺍ ﻊﻣ ﻞﺻﺍﻮﺘﻟﺍ ﺭﺬﻌﺗ";
    
    public void openScoresPage()
    {
        openScoresWebsite();

    }
    /// <summary>
    /// Uses the same browser-or-device test as the share methods to open score_view_url.
    /// </summary>
    public static void openScoresWebsite()
    {
        if (SystemInfo.deviceUniqueIdentifier == "n/a") // PC
        {
            Application.ExternalEval("window.open('" + score_view_url + "','إلعب قاوم')");
        }
        else // mobile
        {
            Application.OpenURL(score_view_url);
        }
    }

    /// <summary>
    /// Hides child 1 of each button tagged LevelButton whose number is at most levelReached + 1, so
    /// the next unfinished level is also unlocked.
    /// </summary>
    public void levelDrawLockOnNumberButton()
    {
        GameObject[] allLevelButtons = GameObject.FindGameObjectsWithTag("LevelButton");

        for (int number = 0; number < allLevelButtons.Length; number++)
        {
            GameObject button = GameObject.FindGameObjectsWithTag("LevelButton")[number];
            // The number is the text after the first "Button" in the object name, for example
            // "Button7" gives "7". A name without "Button" leaves no second element, and the index
            // throws.
            string[] buttonName = button.name.Split (new string[] { "Button" }, StringSplitOptions.None);
            if (int.Parse(buttonName [1]) <= levelReached + 1) {
                button.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Replays the click handler for the saved choice, which also redraws the frames and stops the
    /// button animations.
    /// </summary>
    public void selectPlayerImageAsLastSelected(){
      if(sex == 1){
         BoyClicked();
      }else if(sex == 2){
         GirlClicked();
      }
    }
     /// <summary>
     /// Copies the characters from index 2 up to but not including the last one, so it drops two
     /// leading characters and one trailing one. For example, "ab123z" gives "123", and any string
     /// shorter than four characters gives an empty string.
     /// </summary>
     public static string removeFirstAndLastCharsFromString(string stringData){
           string stringDataWithoutJonkTags=string.Empty;
			   for (int charsCount = 2; charsCount < stringData.Length-1; charsCount++)
				{
				    stringDataWithoutJonkTags+=stringData.Substring(charsCount, 1);

                    
                    
                    print(stringDataWithoutJonkTags+"  ------ "+stringData.Substring(charsCount, 1));


				}  

                print(stringData+"------receivg and sending------"+stringDataWithoutJonkTags);
            return stringDataWithoutJonkTags;
        }

}
 
/// <summary>
/// Save-file record whose fields mirror GameManager's static progress fields one for one.
/// </summary>
[Serializable]
class PlayerData
	{
        public int score;
        public int levelReached;
		public int lastImageIndexShown;

		public int sex;

		public bool isRetryLevel;

		public string playerName;
		public string playerNameInverted;

		public string deviceId;


	}

/// <summary>
/// Maps a serialized type name to a type during loading. Only the exact full name of PlayerData is
/// accepted, whatever the assembly name.
/// </summary>
sealed class PlayerDataBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == typeof(PlayerData).FullName)
			{
				return typeof(PlayerData);
			}
			throw new SerializationException("Unexpected type in save file: " + typeName);
		}
	}
