/*
 * Destroys anything that hits the camera and reports a player hit to the StartGame on Terrain.
 */
using UnityEngine;

public class CameraCollider : MonoBehaviour {

	private StartGame game;

	void Start () {
		game = GameObject.Find ("Terrain").GetComponent<StartGame> ();
	}

	void Update () {

	}

	void OnCollisionEnter(Collision collision) {
		Destroy (collision.gameObject);
		game.playerHit ();
	}
}
