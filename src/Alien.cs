using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pops out of the ground, throws a rock each time it reaches the top, sinks and rises again until
/// hit; points drop from 150 toward 50 while it first rises.
/// </summary>
public class Alien : MonoBehaviour {

	Animator anim;

	bool hit;
	bool finishedstart;
	float startcounter=0;

	public int spawnPoint;						//spawnPoint in terrain that this animal uses
	public AudioClip hitSound;
	public Transform scoreSpawn;				//Transform that contains position where scoretext should be spawned on hit
	public GameObject prefabScore;				//prefab scoretext
	public GameObject prefabRock;				//prefab rock
	public GameObject rockSpawn;				//spawnpoint of rock

	bool entered;								//used so that method animalhit only gets called first time
	
	GameObject instanceRock;					//instance of the rock which gets instantiated when alien throws

	bool moving;
	float timeToWait;

	int pointsavailable=150;
	int starttime=4;

	bool up = true;

	float throwTime=1.4f;

	void Start () {
		anim = transform.FindChild("alien").GetComponent<Animator> ();

		// Starts 6 units below ground so the 4 s rise to y 0 is what the player sees first.
		transform.position = new Vector3 (transform.position.x, -6f,transform.position.z);
		iTween.MoveTo(gameObject, iTween.Hash("y", 0f,"time",starttime, "oncomplete","Down","easetype",iTween.EaseType.linear));

		StartCoroutine (Look ());
	}

	IEnumerator Look() {
		yield return new WaitForSeconds(1.8f);
		anim.SetBool ("look", true);

		yield return new WaitForSeconds(0.5f);
		anim.SetBool ("look", false);
	}

	/// <summary>
	/// The rock is parented to the hand so it follows the throw animation, and is released only if
	/// the alien was not hit meanwhile.
	/// </summary>
	IEnumerator ThrowRock() {
		if (!hit) {
			anim.SetBool ("throw", true);
		}
		
		instanceRock = Instantiate (prefabRock, rockSpawn.transform.position, transform.rotation) as GameObject;
		instanceRock.transform.parent = rockSpawn.transform;
		foreach (SphereCollider c in transform.GetComponents<SphereCollider>()) {
			// The rock starts inside the alien's own sphere colliders; without this it would
			// collide with its thrower.
			Physics.IgnoreCollision (instanceRock.GetComponent<Collider> (), c);
		}
		// Collider stays off while the rock rides in the hand, so it cannot hit anything before
		// release.
		instanceRock.GetComponent<Collider> ().enabled = false;

		yield return new WaitForSeconds (throwTime);
		// Only the first throw waits 1.4 s; every later throw waits 1.1 s.
		throwTime = 1.1f;

		anim.SetBool ("throw", false);

		if (!hit) {
			instanceRock.transform.parent = null;
			instanceRock.GetComponent<Rock2> ().go = true;
			instanceRock.GetComponent<Collider> ().enabled = true;
			// Switching the collider off dropped the pairs ignored above, so they are set again.
			foreach (SphereCollider c in transform.GetComponents<SphereCollider>()) {
				Physics.IgnoreCollision (instanceRock.GetComponent<Collider> (), c);
			}
		}
	}

	/// <summary>
	/// Down and Up call each other through iTween oncomplete, so the rise, throw and sink loop
	/// keeps running until iTween.Stop in hitAnimal.
	/// </summary>
	void Down() {
		
		StartCoroutine (ThrowRock ());

		timeToWait = 2f;
		iTween.MoveTo(gameObject, iTween.Hash("y", -3f, "delay",2f,"time",timeToWait, "oncomplete","Up","easetype",iTween.EaseType.linear));
	}

	void Up() {
		
		timeToWait = 2f;
		iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "time",timeToWait, "oncomplete","Down","easetype",iTween.EaseType.linear));
	}

	/// <summary>
	/// Frees the spawn point before destroying, so another creature can use it.
	/// </summary>
	void Eliminate() {
		GameObject.Find ("Terrain").GetComponent<StartGame> ().clearSpawnPoint (spawnPoint);
		Destroy (gameObject);
	}

	 void Update() {
		if (!finishedstart) {
			startcounter += Time.deltaTime;

			// Example: after 2 s of a 4 s rise, 50 points are taken off and 100 remain; from 4 s on
			// the value stays clamped at 50.
			pointsavailable = 150 - (int)((startcounter / starttime) * 100f);

			if (pointsavailable < 50) {
				finishedstart = true;
				pointsavailable = 50;
			}
		}
	}

	public void hitAnimal() {
		
		// Guards against several hits, so points and sound are given only once.
		if (!entered) {
			GameObject score = Instantiate(prefabScore, scoreSpawn.position, transform.rotation) as GameObject;
			score.transform.eulerAngles-= new Vector3(270,180,0);

			score.GetComponent<TextMesh>().text = ""+pointsavailable;

			GameObject.Find("Terrain").GetComponent<StartGame>().addPoints(pointsavailable,true);

			GetComponent<AudioSource> ().clip = hitSound;
			GetComponent<AudioSource> ().Play ();

			entered = true;
			hit = true;

			// Stops the up/down loop so no Down call starts a new throw after the hit.
			iTween.Stop (gameObject);

			iTween.ShakePosition(gameObject, iTween.Hash("x",0.4f,"z",0.4f, "y", 0.2f, "time", 1.0f));
			iTween.MoveTo(gameObject, iTween.Hash("y", -7.5f, "time",1f, "oncomplete","Eliminate","delay",0.5f,"easetype",iTween.EaseType.linear));
			anim.SetBool ("hit", true);
		}

	}
		
}
