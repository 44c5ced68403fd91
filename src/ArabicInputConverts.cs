/*
 * Shows the input field's text, converted with ArabicFixer.Fix, in the third child Text, which
 * starts as the device name or the stored GameManager.playerName. When input ends, a non-empty
 * name is written to GameManager and saved.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class ArabicInputConverts : MonoBehaviour {
	public Text arabicTextOnTop;
	public InputField inputField;

	void Start () {

		Text[] theChildren = GetComponentsInChildren<Text>();
		print ("---------------ArabicInputConverts,GameManager.playerName:" + GameManager.playerName);
		// The device name is the default, and a stored player name replaces it.
		theChildren [2].text = SystemInfo.deviceName;
		if (GameManager.playerName != null) {

			theChildren [2].text = GameManager.playerName;
		}

	}

	void Update () {
		
	}

	public void GetInputs (string s){
		Text[] theChildren = GetComponentsInChildren<Text>();
		// Both the GUIText on this object and the third child Text get the same converted string.
		gameObject.GetComponent<GUIText>().text=ArabicFixer.Fix(inputField.text, false, false);

		if (theChildren.Length>2) {
			
			theChildren[2].text=ArabicFixer.Fix(inputField.text, false, false);

		}
		
	}

	public void GetLastInput (string s){
		
		Text[] theChildren = GetComponentsInChildren<Text>();

		if (theChildren.Length>2) {

			theChildren[2].text=ArabicFixer.Fix(inputField.text, false, false);

		}

		// The name is stored only if the converted text is not empty. The second child Text's text
		// goes to playerNameInverted before SaveDataToFile is called.
		if (theChildren.Length>2 && theChildren [2].text.Length>0) {

			GameManager.playerNameInverted = theChildren [1].text;
			GameManager.playerName = ArabicFixer.Fix(inputField.text, false, false);
			GameManager.SaveDataToFile ();

		}

	}
	public void UpdateSelectionEvent (string s){

	}

}
