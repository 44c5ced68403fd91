using UnityEngine;
public class HelpController : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads the main scene without saving and without changing GameManager.sceneNumber.
	/// </summary>
	public void ReturnToHome(){
		Application.LoadLevel(0);
	}
}
