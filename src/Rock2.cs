using UnityEngine;

/// <summary>
/// A rock that flies at the camera once go is set, and gives 40 points when shot.
/// </summary>
public class Rock2 : MonoBehaviour {

	public bool go = false;
	public GameObject destroyedVersion;
	public GameObject prefabScore;
	public AudioClip hitSound;
	private  GameObject target;

	// Use this for initialization
	void Start () {
		target = GameObject.Find ("Main Camera");
	}
	
	// Update is called once per frame
	void Update () {

		if (go) {
			// Moves at 16 units per second and always heads for the camera's current position.
			transform.position = Vector3.MoveTowards (transform.position, target.transform.position, 16.0f * Time.deltaTime);
		}
		
	}

	public void hitRock() {

		//display score on game object
		GameObject instanceScore = (GameObject)Instantiate (prefabScore, new Vector3(transform.position.x, transform.position.y + transform.GetComponent<Renderer>().bounds.size.y + 2.5f, transform.position.z), transform.rotation);
		instanceScore.transform.eulerAngles -= new Vector3(270, 180, 0);

		//send points to game
		instanceScore.GetComponent<TextMesh> ().text = 40.ToString ();
		// Passing true also shortens the spawn intervals.
		GameObject.Find ("Terrain").GetComponent<StartGame> ().addPoints (40, true);


		//instead of moving towards camera..
		GetComponent<Rigidbody> ().useGravity = true;

		//instantiate destroyed version
		GameObject destroyed = (GameObject)GameObject.Instantiate (destroyedVersion, transform.position, transform.rotation);					
		// The broken version is removed after 5 s. The rock itself goes at once, so the gravity
		// change above only lasts the rest of this frame.
		Destroy (destroyed, 5.0f);

		Destroy (gameObject);
	}
}
