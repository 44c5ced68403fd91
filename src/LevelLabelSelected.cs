/*
 * Level selection handlers: each loads level scene N and stores N in GameManager.sceneNumber, but
 * only if level N − 1 has been completed or cheatLevels is set. Level 1 has no check, so it is
 * always open. The static sceneNumber must be set before the load, because later scenes and
 * GameManager read it.
 */
using UnityEngine;
public class LevelLabelSelected : MonoBehaviour {
	



	/// <summary>
	/// Start resets this to false, so a value set in the inspector is overwritten when the scene
	/// starts.
	/// </summary>
	public bool cheatLevels;
	 // Use this for initialization
	void Start () {
		cheatLevels=false;
	}
	
	public void Label1Stage1Selected(){
        print("++++++++++Label1Stage1Selected");

        GameManager.sceneNumber = 1;
        Application.LoadLevel(GameManager.sceneNumber);
      
	}
    /// <summary>
    /// Each handler below follows the same rule: level N needs levelReached ≥ N − 1. For example,
    /// with levelReached 1, level 2 opens but level 3 does not. A locked level leaves sceneNumber
    /// unchanged and does nothing.
    /// </summary>
    public void Label2Stage2Selected()
    {
        Debug.Log("++++++++++Label2Stage1Selected,GameManager.levelReached:" + GameManager.levelReached);

        // cheatLevels is checked first, so when it is true the saved progress is ignored.
        if (cheatLevels || GameManager.levelReached >= 1)
        {
            print("MOving to scene Number 2....");
            GameManager.sceneNumber = 2;
            Application.LoadLevel(GameManager.sceneNumber);

        }
    }
    public void Label3Stage3Selected()
    {

        Debug.Log("++++++++++Label3Stage3Selected, level reached: " + GameManager.levelReached);
        if (cheatLevels || GameManager.levelReached >= 2)
        {
            GameManager.sceneNumber = 3;
            Application.LoadLevel(GameManager.sceneNumber);

        }
    }

    public void Label4Stage4Selected()
    {

        Debug.Log("++++++++++Label4Stage4Selected");
        if (cheatLevels || GameManager.levelReached >= 3)
        {
            GameManager.sceneNumber = 4;
            Application.LoadLevel(GameManager.sceneNumber);

        }
    }

    public void Label5Stage5Selected()
    {

        Debug.Log("++++++++++Label5Stage5Selected,GameManager.levelReached:" + GameManager.levelReached);

        if (cheatLevels || GameManager.levelReached >= 4)
        {
            GameManager.sceneNumber = 5;
            Application.LoadLevel(GameManager.sceneNumber);

        }
    }
    public void Label6Stage6Selected()
    {

        Debug.Log("++++++++++Label6Stage6Selected,GameManager.levelReached:" + GameManager.levelReached);

        if (cheatLevels || GameManager.levelReached >= 5)
        {
            GameManager.sceneNumber = 6;
            Application.LoadLevel(GameManager.sceneNumber);

        }
    }

    public void Label7Stage7Selected()
    {
        Debug.Log("++++++++++Label7Stage7Selected, level reached: " + GameManager.levelReached);

        if (cheatLevels || GameManager.levelReached >= 6)
        {
            GameManager.sceneNumber = 7;
            Application.LoadLevel(GameManager.sceneNumber);

        }
    }

    public void Label8Stage8Selected()
    {
        Debug.Log("++++++++++Label8Stage8Selected, level reached: " + GameManager.levelReached);
        if (cheatLevels || GameManager.levelReached >= 7)
        {
            GameManager.sceneNumber = 8;
            Application.LoadLevel(GameManager.sceneNumber);

        }
    }

    public void Label9Stage9Selected()
    {
        print("++++++++++Label9Stage9Selected");

        if (cheatLevels || GameManager.levelReached >= 8)
        {
            GameManager.sceneNumber = 9;
            Application.LoadLevel(GameManager.sceneNumber);

        }
    }
    public void Label10Stage10Selected()
    {

        Debug.Log("++++++++++Label10Stage10Selected,GameManager.levelReached:" + GameManager.levelReached);

        if (cheatLevels || GameManager.levelReached >= 9)
        {
            GameManager.sceneNumber = 10;
            Application.LoadLevel(GameManager.sceneNumber);
        }
    }

    public void Label11Stage11Selected()
    {
        Debug.Log("++++++++++Label11Stage11Selected, level reached: " + GameManager.levelReached);

        if (cheatLevels || GameManager.levelReached >= 10)
        {
            GameManager.sceneNumber = 11;
            Application.LoadLevel(GameManager.sceneNumber);

        }
    }

    /// <summary>
    /// The last level. Completing it is what lets GameManager's summary scene number reach 24.
    /// </summary>
    public void Label12Stage12Selected()
    {
        Debug.Log("++++++++++Label12Stage12Selected");
        if (cheatLevels || GameManager.levelReached >= 11)
        {
            GameManager.sceneNumber = 12;
            Application.LoadLevel(GameManager.sceneNumber);

        }
    }
}
