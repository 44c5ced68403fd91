/*
 * Drives a 2D ball that starts kinematic and is released by a coroutine. When the ball enters the
 * trigger named LooseCollider, it destroys itself and asks BottleManager for more balls.
 * Collisions spawn an explosion or play a clip, chosen by what was hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BallController : MonoBehaviour {

	private float maxWidth;

	public GameObject bottleControllerGameObject;
	public BottleManager bottleManagerScript;
	public bool ballWaitBeforeFall;
	public Rigidbody2D ballRigidBody2D;
	public GameObject explosion;
	public AudioSource audio;
	public AudioClip[] explosionsAudio;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource> ();
		bottleControllerGameObject = GameObject.Find ("BottleController");
		bottleManagerScript = bottleControllerGameObject.GetComponent<BottleManager> ();
		// Because this is cleared before StartCoroutine, ActivateTheBall releases the ball at
		// once, inside Start, with no three-second wait.
		ballWaitBeforeFall = false;
		ballRigidBody2D = GetComponent<Rigidbody2D> ();
		// While kinematic, the ball is not moved by gravity until ActivateTheBall clears this.
		ballRigidBody2D.isKinematic = true;
		StartCoroutine (ActivateTheBall ());
	}

	// Update is called once per frame
	void Update () {
			
	}

	IEnumerator ActivateTheBall() {
		if (ballWaitBeforeFall) {

			yield return new WaitForSeconds (3);
		}

		ballRigidBody2D.isKinematic = false;

	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.name == "LooseCollider") {

			// Destroy takes effect at the end of the frame, so the call below still runs.
			Destroy (gameObject);
			bottleManagerScript.instanciateMoreBalls ();
		}

	}

	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject) {

			DefenseController defenseController = col.gameObject.GetComponent<DefenseController> ();
			if (defenseController) {
				// An explodeType of 1 spawns the explosion prefab at the ball, 0 plays
				// explosionsAudio[0] and 2 plays explosionsAudio[1]. Other values do nothing.
				if (defenseController.explodeType == 1) {

					Instantiate (explosion, transform.position, transform.rotation);

				}
				else if (defenseController.explodeType == 0) {

					audio.clip = explosionsAudio [0];
					audio.Play ();

				} else if (defenseController.explodeType == 2) {

					audio.clip = explosionsAudio [1];
					audio.Play ();
				}
			} else if (col.gameObject.name == "BottleFieldImage") {

				// This plays element 3 and Player plays element 2, so explosionsAudio needs at
				// least four clips.
				if (audio) {

					audio.clip = explosionsAudio [3];
					audio.Play();
				}

			} else if (col.gameObject.name == "Player") {

				audio.clip = explosionsAudio [2];
				audio.Play();
			}
		}
	}

}
