using UnityEngine;
public class MainCamera : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Fixes width over height at 0.6, so a 600-pixel-tall view is 360 wide.
		Camera.main.aspect = 0.6f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ReturnToMainScene(){
		Application.LoadLevel(0);
	}
}
