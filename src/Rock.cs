using UnityEngine;

/// <summary>
/// A launched rock. It ignores the camera and terrain colliders and always destroys itself after 3
/// s.
/// </summary>
public class Rock : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
		//adjust orientation 
		transform.Rotate (Vector3.left, 88.0f);

		Physics.IgnoreCollision (GetComponent<Collider> (), GameObject.Find ("Main Camera").GetComponent<Collider> ());
		Physics.IgnoreCollision (GetComponent<Collider> (), GameObject.Find ("Terrain").GetComponent<Collider> ());

		//will not fall to the ground
		GetComponent<Rigidbody> ().useGravity = false;

		// Detaching from the parent makes it move on its own once launched.
		transform.parent = null;

		Destroy (gameObject, 3);


		//put a slight upward to the forward force applied (from bulletspawn transform, pointing forwards)
		Vector3 direction = new Vector3 (GameObject.Find ("BulletSpawn").transform.forward.x,
		                                 GameObject.Find ("BulletSpawn").transform.forward.y + 0.08f,
		                                 GameObject.Find ("BulletSpawn").transform.forward.z);
				

		//apply forwards force
		GetComponent<Rigidbody> ().AddForce (direction * 36);


				
	}
	
	// Update is called once per frame
	void Update () {

		//if rock goes off the screen, delete it
		if(gameObject.transform.position.y<0.8f) {
			// Below a height of 0.8 the rock counts as off screen.
			Destroy(gameObject);
			Debug.Log ("destroyed");

		}
		
	}
}
