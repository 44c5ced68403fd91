/*
 * Moves the player sideways with the pointer, keeps it inside the screen edges and plays a hit
 * sound when it collides with bullets. The static allowPlayerMovement flag, which other scenes
 * also reset, chooses between following the pointer and pinning the player at the centre.
 */
using UnityEngine;
using System.Collections; 

using UnityEngine.EventSystems;
public class PlayerController : MonoBehaviour {

	public Camera cam;
	private float maxWidth;
	public static bool allowPlayerMovement=true;

	   /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
		allowPlayerMovement=true;
    }
	
    public AudioSource audio;
    public AudioClip bulletsHeartingPlayer;

	// Use this for initialization
	void Start () {
		if(cam == null){
			cam = Camera.main;
		}
		allowPlayerMovement = true;

		audio=GetComponent<AudioSource>();
		audio.clip = bulletsHeartingPlayer;

		Vector3 upperCorner = new Vector3 (Screen.width, Screen.height, 0.0f);
		Vector3 targetWidth = cam.ScreenToWorldPoint (upperCorner);
		float  playerWidth =  GetComponent<Renderer>().bounds.extents.x;
		// The screen's top-right corner in world units, minus half the sprite width. For example,
		// a corner x of 3 and extents of 0.5 give a limit of ±2.5, so the sprite stays fully
		// visible.
		maxWidth = targetWidth.x - playerWidth;
		float y = gameObject.transform.position.y;
		gameObject.transform.position = new  Vector2(0, y);

		Debug.Log ("------------upperCorner: "+upperCorner+"------------targetWidth: "+targetWidth +
			"----------------playerWidth"+playerWidth+"-------------maxWidth"+maxWidth);


	}
	
	void FixedUpdate () {

        
		Vector3 targetPosition = cam.ScreenToWorldPoint(Input.mousePosition);
		Vector3 currentPostion=new Vector3(targetPosition.x, transform.position.y, 0.0f);
		// Only the x axis follows the pointer; y stays at the player's current height.
		float clampedWidth = Mathf.Clamp(currentPostion.x, -maxWidth, maxWidth);
		currentPostion = new Vector3(clampedWidth, currentPostion.y, currentPostion.z);

		
   
		if(allowPlayerMovement){
	        transform.position = currentPostion;
		}else{
			// While movement is blocked, the player is held at (0, −3, 0) on every physics step.
			transform.position = new Vector3(0,-3,0);
		}
        
	}

	IEnumerator putPositonOfPlayerAtCenter(){
		print ("...........................putPositonOfPlayerAtCenter.........................................allowPlayerMovement: "+allowPlayerMovement);
		transform.position = new Vector3(0,-3,0);
		
		yield return null;
		
	}
    void OnCollisionEnter2D(Collision2D coll)
    {
        Debug.Log("----------OnCollisionEnter2D---player--- Entered" + coll.gameObject.tag);

        if (coll.gameObject.tag == "Bullets")
        {
            print("player hitted by buller");
            audio.Play();
        }
    }
}
