/*
 * Animal that rises out of the ground and then loops: Down throws a rock and swings the paw, sinks
 * the body and calls Up, which raises it and calls Down again, each step chained through iTween
 * oncomplete callbacks. Update lowers the points on offer while it rises. A hit scores once, swaps
 * the nose material, stops the loop and sinks the animal. Eliminate then frees its spawn point in
 * StartGame and destroys the parent object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Animal : MonoBehaviour {

	public Material nose2;

	bool hit;
	bool finishedstart;
	float startcounter=0;

	private GameObject lefteye;
	private GameObject righteye;

	public int spawnPoint;						//spawnPoint in terrain that this animal uses
	public AudioClip hitSound;

	public GameObject prefabScore;				//prefab scoretext
	public GameObject prefabRock;				//prefab rock
	public GameObject paw;						//part of animal that throws rock
	public GameObject rockSpawn;				//spawnpoint of rock

	bool entered;								//used so that method animalhit only gets called first time

	GameObject instanceRock;					//instance of the rock which gets instantiated when animal throws

	bool moving;
	float timeToWait;

	/// <summary>
	/// Starts at 150 and is lowered by Update over the rise to a floor of 50; hitAnimal awards
	/// whatever value it holds then.
	/// </summary>
	int pointsavailable=150;
	int starttime=4;

	bool up = true;

	// Use this for initialization
	void Start () {

		// Starts at y -4 so the 4 s linear move to 0 is the rise; its oncomplete Down starts the
		// throw loop.
		transform.position = new Vector3 (transform.position.x, -4f,transform.position.z);
		iTween.MoveTo(gameObject, iTween.Hash("y", 0f,"time",starttime, "oncomplete","Down","easetype",iTween.EaseType.linear));
	}
		
	IEnumerator ThrowRock() {
		// The one second delay lets the paw's lift finish, and the hit check stops a rock spawning
		// after a hit.
		yield return new WaitForSeconds(1.0f);

		if (!hit) {
			instanceRock = Instantiate (prefabRock, rockSpawn.transform.position, transform.rotation) as GameObject;
			// Stops the new rock from colliding with the animal's own collider.
			Physics.IgnoreCollision (instanceRock.GetComponent<Collider> (), GetComponent<Collider> ());
		}
	}

	void Down() {
		StartCoroutine (ThrowRock ());

		// Paw timeline from Down: it lifts over 0 to 1 s, turns to x 0 over 0.75 to 1 s, drops
		// from 1 to 2 s and turns back to -90 over 1 to 1.5 s.
		iTween.MoveTo(paw, iTween.Hash("y", 0.8f,"time",1f, "easetype",iTween.EaseType.linear));
		iTween.RotateTo(paw, iTween.Hash("x", 0,"delay",0.75f,"time",0.25f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(paw, iTween.Hash("y", -2.33f,"delay",1f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo (paw, iTween.Hash ("x",-90,"delay",1f,"time",0.5f,"easetype",iTween.EaseType.linear));
		timeToWait = 2f;
		// The body sinks only after the paw is done, so one loop takes 2 s of delay, 2 s down and
		// 2 s up in Up.
		iTween.MoveTo(gameObject, iTween.Hash("y", -2f, "delay",2f,"time",timeToWait, "oncomplete","Up","easetype",iTween.EaseType.linear));
	}

	void Up() {

		timeToWait = 2f;
		iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "time",timeToWait, "oncomplete","Down","easetype",iTween.EaseType.linear));
	}

	void Eliminate() {
		GameObject.Find ("Terrain").GetComponent<StartGame> ().clearSpawnPoint (spawnPoint);
		// The parent is destroyed, so this script sits on a child of the spawned object.
		Destroy (transform.parent.gameObject);
	}

	void Update() {
		if (!finishedstart) {
			startcounter += Time.deltaTime;
			
			// Example: 1 s into a 4 s rise takes 25 off, so 125 points; below 50 it is clamped
			// and no longer updated.
			pointsavailable = 150 - (int)((startcounter / starttime) * 100f);
			
			if (pointsavailable < 50) {
				finishedstart = true;
				pointsavailable = 50;
			}
		}
	}
		
	public void hitAnimal() {
		
		if (!entered) {
			// The score text appears above the animal: its renderer height plus 2.5 units.
			GameObject score = Instantiate(prefabScore, new Vector3(transform.position.x,transform.position.y+GetComponent<Renderer>().bounds.size.y+2.5f,transform.position.z), transform.rotation) as GameObject;
			score.transform.eulerAngles-= new Vector3(270,180,0);
			
			score.GetComponent<TextMesh>().text = ""+pointsavailable;
			
			GameObject.Find("Terrain").GetComponent<StartGame>().addPoints(pointsavailable,true);

			Material[] mats = GetComponent<Renderer>().materials;
			// Renderer.materials returns a copy, so the changed array must be assigned back; slot
			// 2 needs at least three materials.
			mats[2]=nose2;
			GetComponent<Renderer>().materials=mats;

			GetComponent<AudioSource> ().clip = hitSound;
			GetComponent<AudioSource> ().Play ();
			
			entered = true;
			hit = true;
			
			// Both tweens are stopped so a pending Up or Down callback cannot restart the loop
			// during the sink.
			iTween.Stop (paw);
			iTween.Stop(gameObject);
			iTween.ShakePosition(gameObject, iTween.Hash("x",0.4f,"z",0.4f, "y", 0.2f, "time", 1.0f));
			iTween.MoveTo(gameObject, iTween.Hash("y", -4.5f, "time",1.5f, "oncomplete","Eliminate","delay",0.5f,"easetype",iTween.EaseType.easeInOutExpo));
			
		}
		
	}
	
}
