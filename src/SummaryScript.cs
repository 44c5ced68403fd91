/*
 * Shows the background and text images for the summary after a finished level, and offers home,
 * next level and leaders buttons. The index is the summary scene number minus 13, for example
 * scene 15 gives image index 2.
 */
using UnityEngine;

public class SummaryScript : MonoBehaviour {

	public SpriteRenderer backgroundImageGameObject;
	public Sprite[] backgroundSprites;
	public Sprite[] TextSummarySprites;
	public UnityEngine.UI.Image TextSummaryGameObject;


	// Use this for initialization
	void Start () {
		// Both sprite arrays need at least as many entries as levels. Negative indexes are clamped
		// to 0.
		int summaryNumberIndex = GameManager.sceneNumber-12-1;
		if (summaryNumberIndex < 0) {
				summaryNumberIndex = 0;
		}
		print ("array index: "+summaryNumberIndex +", sceneNumber: "+GameManager.sceneNumber+", summeries text array: "+TextSummarySprites.Length);
		backgroundImageGameObject.GetComponent<SpriteRenderer>().sprite = backgroundSprites[summaryNumberIndex];
		TextSummaryGameObject.GetComponent<UnityEngine.UI.Image>().sprite = TextSummarySprites[summaryNumberIndex];
		TextSummaryGameObject.GetComponent<UnityEngine.UI.Image>().SetNativeSize();

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}




	public void ReturnToMainScene(){
		print ("ReturnToMainScene");
		GameManager.sceneNumber-=12;
		GameManager.saveAndReturnToMainScene();
	}

	/// <summary>
	/// Subtracting 12 returns to the finished level's number, so moveToNextLevelScene then adds 1,
	/// for example 15 becomes 3 and then 4.
	/// </summary>
	public void GoToNextScene(){
		print ("moveToNextLevelScene");
		GameManager.sceneNumber-=12;
		GameManager.moveToNextLevelScene();
	}

	public void GoToSummaryLeadersScene(){
		Application.LoadLevel(26);
		
	}
}
