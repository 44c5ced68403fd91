using UnityEngine;

/// <summary>
/// Sits on the level's "BottleController" object: pauses the level and brings in new balls.
/// </summary>
public class BottleManager : MonoBehaviour {

	public static bool isPaused;
	public GameObject ballPrefab;

	// Update is called once per frame
	void Update () {
		// Read every frame, so clearing isPaused elsewhere also sets the level going again.
		Time.timeScale = isPaused ? 0f : 1f;
	}

	/// <summary>
	/// The player is held in place while the level is paused.
	/// </summary>
	public void pauseOrUnPauseGame(){
		isPaused = !isPaused;
		PlayerController.allowPlayerMovement = !isPaused;
	}

	public void instanciateMoreBalls(){
		Instantiate (ballPrefab, transform.position, transform.rotation);
	}
}
