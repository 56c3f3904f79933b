/*
 * Runs the player's gun. Start caches the beam, laser light, muzzle flash and shoot button from
 * the scene and sizes the button. Update enforces a half-second cooldown and reads a shot from the
 * mouse in gyroscope mode, or from a touch released on the button otherwise. A shot shows the
 * effects, kicks the object back with an iTween move whose completion calls Back, plays a sound
 * and raycasts. The collider's name prefix picks which Alien, Rock2 or UFO method is told about
 * the hit. The control mode comes from the StartGame component on the Terrain object.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public LayerMask mask;
	public GameObject prefabStar;
	private  GameObject beam;
	private  GameObject beamray;
	private  GameObject instanceStar;
	private  GameObject laserlight;
	private  GameObject muzzle;
	private GUITexture button;
	private GUITexture buttonback;
	private GameObject shootbutton;

	private StartGame game;

	public AudioClip shootSound;

	/// <summary>
	/// Seconds since the last shot. It starts at 2, which is already past the 0.5 s cooldown, so
	/// the first shot is available at once.
	/// </summary>
	private float counter = 2;
	private int currentID;

	// Use this for initialization
	void Start () {
		beam = GameObject.Find ("beam");
		beamray = GameObject.Find ("beamray");
		beam.SetActive (false);

		laserlight = GameObject.Find ("laserlight");
		muzzle = GameObject.Find ("muzzle");
		laserlight.SetActive (false);
		muzzle.SetActive (false);

		button = GameObject.Find ("button").GetComponent<GUITexture>();
		buttonback = GameObject.Find ("buttonback").GetComponent<GUITexture>();
		float buttonSize = Screen.height * 0.25f;
		// The button is square, a quarter of the screen height on each side. For a height of 800,
		// the side is 200, x is width/2 − 250 and y is −(400 − 100) = −300.
		button.pixelInset = new Rect(Screen.width/2-buttonSize*1.25f, -(Screen.height/2-buttonSize*0.5f), buttonSize, buttonSize);
		buttonback.pixelInset = button.pixelInset;

		game = GameObject.Find ("Terrain").GetComponent<StartGame> ();
		shootbutton = GameObject.Find ("shootbutton");
		// Gyroscope mode shoots with a mouse click or tap, so the on-screen button is hidden.
		if (game.getGyro()) {
			shootbutton.SetActive(false);
		}
	}

	/// <summary>
	/// iTween's oncomplete calls this after the recoil move. It steps back the 0.5 units the shot
	/// moved and hides the flash effects shown for that shot.
	/// </summary>
	void Back() {
		iTween.MoveBy (gameObject, iTween.Hash ("z", 0.5f, "time", 0.1f, "easetype", iTween.EaseType.linear));
		
		laserlight.SetActive (false);
		muzzle.SetActive (false);
		beam.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {

		//delay before shooting
		if (counter < 0.5f) {
			counter += Time.deltaTime;
			// The button backing stays dimmed to alpha 0.1 while the cooldown runs.
			buttonback.color = new Color (buttonback.color.r, buttonback.color.g, buttonback.color.b, 0.1f);
		} else {
			buttonback.color = new Color (buttonback.color.r, buttonback.color.g, buttonback.color.b, 1.0f);
		
			//did player shoot
			bool shoot = false;
			if (game.getGyro()) {
				shoot = Input.GetMouseButtonDown(0);
			} else if (shootbutton.activeInHierarchy) {
				foreach(Touch t in Input.touches)
				{
					// Only a touch that ends inside the button counts. Several such touches in one
					// frame still give a single shot.
					if(t.phase == TouchPhase.Ended && button.HitTest(t.position))
					{
						shoot=true;
					}	
				}
			}

			// StartGame sets timeScale to 0 while paused or at game over, so shots are ignored
			// then.
			if(shoot && Time.timeScale!=0) {

				laserlight.SetActive (true);
				beam.SetActive (true);

				//spin the muzzle flash
				muzzle.transform.localEulerAngles += new Vector3(0, 0, Random.Range(45, 300));
				muzzle.SetActive (true);

				// Recoil of 0.5 units over 0.06 s, undone by Back over 0.1 s. Resetting counter
				// restarts the cooldown.
				iTween.MoveBy (gameObject, iTween.Hash ("z", -0.5f, "time",  0.06f, "oncomplete", "Back", "easetype", iTween.EaseType.linear));
				counter=0;

				GetComponent<AudioSource> ().PlayOneShot (shootSound);
				
		    	RaycastHit hit;
		    	// The ray reaches at most 100 units and only hits layers in mask. The length of
		    	// the direction vector does not change the range.
		    	if (Physics.Raycast(beamray.transform.position, beamray.transform.forward * 100, out hit, 100.0f, mask.value)) {

				    if(hit.collider){
				    	
						Debug.Log(hit.collider.name);

						if(hit.collider.name.StartsWith("Alien")) {

							instanceStar = (GameObject)Instantiate (prefabStar, hit.point, hit.collider.gameObject.transform.rotation);

							// ensure that the star does not pass through alien while it blows up
							while(Vector3.Distance(hit.collider.gameObject.transform.position,GameObject.Find ("Player").transform.position)*0.75f < Vector3.Distance(instanceStar.transform.position, GameObject.Find ("Player").transform.position))
							{
								// Pulls the star toward the Player 1 unit per pass, all within
								// this frame, until it is no farther than 75% of the alien's
								// distance. With the alien 20 away and the star 21 away, that
								// takes 6 steps to reach 15.
								instanceStar.transform.position = Vector3.MoveTowards(instanceStar.transform.position, GameObject.Find ("Player").transform.position, 1);
							}

							hit.collider.gameObject.GetComponent<Alien> ().hitAnimal ();

						} 
						else if(hit.collider.name.StartsWith("Rock")) {

							hit.collider.gameObject.GetComponent<Rock2> ().hitRock ();
							
						}
						else if(hit.collider.name.StartsWith("classicufo")) {
							
							hit.collider.gameObject.GetComponent<UFO> ().hitUFO ();
						}



				    } 
					

			    }
			}
		}
	}
	


}
