/*
 * Controls the game from the Terrain object. Awake translates the menu labels for the saved
 * language. Start caches scene objects, applies saved audio and control settings and sizes the GUI
 * to the screen. Update animates the passing UFO, opens the pause screen and spawns aliens into
 * random free slots on a shrinking timer. Other components call in: addPoints also raises
 * difficulty, playerHit counts hits and ends the game on the fifth, and clearSpawnPoint frees a
 * slot. The menu handlers resume, toggle audio or switch controls. A Time.timeScale of 0 is how
 * pause and game over reach the rest of the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;

public class StartGame : MonoBehaviour{
	
	/// <summary>
	/// Filled in Start from objects named ufolight1 to ufolight13.
	/// </summary>
	private Light[] ufolights = new Light[13];
	
	private LanguageManager lm;
	
	public Font normal;
	public Font thai;
	public Font hindi;
	public Texture ticked;
	public Texture unticked;
	
	//ufo animation
	private GameObject ufoclassic;
	private GameObject ufo;
	private GameObject ufotransform;
	private int ufolightcounter;
	private float ufolighttime;
	/// <summary>
	/// Direction of the next UFO pass. Each finished pass flips it.
	/// </summary>
	private bool left = false;
	private float ufopasstime;
	
	//game objects.. if not checked they will return null
	private GameObject shootbutton;
	private GameObject GUICamera;
	private bool audioOn;
	private bool gyroscopeOn;
	private GameObject audioTex;
	private GUITexture pausebutton;
	private GUITexture crosshair;
	private GUIText points;
	private int totalpoints;
	/// <summary>
	/// Hits taken so far, not lives left. It also indexes the next heart to dim.
	/// </summary>
	private int lives;
	private GameObject gui;
	private GUITexture[] hearts = new GUITexture[5];
	public AudioClip[] hitSounds;
	private GameObject endGame;
	private GameObject pauseGame;
	
	private GameObject instanceAnimal;
	private GameObject hitscreen;
	public  GameObject prefabAnimal;
	
	
	/// <summary>
	/// Each spawn delay is drawn between lower and upper. addPoints narrows that range.
	/// </summary>
	private float waitTime;
	private float upper = 15;
	private float lower = 5;
	
	/// <summary>
	/// True means the matching SpawnN point (index + 1) holds no alien.
	/// </summary>
	private bool[] freeSlots = new bool[16];
	private float counter = 0;
	
	void Awake ()
	{
		lm = LanguageManager.Instance;
		lm.ChangeLanguage (PlayerPrefs.GetString ("language"));

		// Also used as a lookup key, so the controls label names the saved control mode. A missing
		// setting reads as 0 and gives Joystick.
		string usingGyroscope = "Gyroscope";
		if (PlayerPrefs.GetInt ("gyroscopeOn") != 1) {
			usingGyroscope = "Joystick";
		}
				
		//set up language translations for buttons and words
		string[,] keys = {
			{"Try Again","tryagain"},
			{"Menu","quit"},
			{"Game Over","gameover"}, 
			{"Menu","quit2"},
			{usingGyroscope,"controls"},
			{"Paused","paused"},
			{"Resume","resume"},
			{"Audio","audioon"}
		};
		
		Font f = normal;
		if (PlayerPrefs.GetString ("language").Equals ("th")) {
			f = thai;
		} else if (PlayerPrefs.GetString ("language").Equals ("hi")) {
			f = hindi;
		}
		
		// Each row holds a localization key and the name of the scene object whose TextMesh shows
		// it.
		for (int i=0; i<keys.GetLength(0); i++) {   
			string text = lm.GetTextValue (keys [i, 0]);
			if (PlayerPrefs.GetString ("language").Equals ("ar") || PlayerPrefs.GetString ("language").Equals ("fa")) {
				// Arabic and Persian text is passed through ArabicFixer before display.
				text = ArabicSupport.ArabicFixer.Fix (text);
			}
			GameObject textObject = GameObject.Find (keys [i, 1]); 
			bool stickWithEnglishFont = false;
			// These languages keep the TextMesh's existing font. All others get f, which is the
			// Thai or Hindi font where chosen and normal otherwise.
			string[] englishCountries = {
				"en","es","it","fr","de","nl","da","no","sv","fi","et"
			};
			
			for (int x=0; x<englishCountries.Length; x++) {
				if (englishCountries [x].Equals (PlayerPrefs.GetString ("language"))) {
					stickWithEnglishFont = true;
				}
			}
			
			if (!stickWithEnglishFont) {
				textObject.GetComponent<TextMesh> ().font = f;
				textObject.GetComponent<TextMesh> ().GetComponent<Renderer> ().material = f.material;
			}
			textObject.GetComponent<TextMesh> ().text = text;
			
			//fix text length problems - i.e. too long = text spills over..
			float size = 1.0f;
			// Rows are language, index into keys and scale. For example, Japanese shrinks "Game
			// Over" (index 2) to 0.012. Parsing with InvariantCulture reads "0.012" the same under
			// any device locale.
			string[,]sizeDependsOnLanguage = {
				{"ja","2","0.012"}, 
				{"da","5","0.01"}, 
				{"no","5","0.01"}
			};
			
			for (int j=0; j<sizeDependsOnLanguage.GetLength(0); j++) {
				if (PlayerPrefs.GetString ("language").Equals (sizeDependsOnLanguage [j, 0]) && i == int.Parse (sizeDependsOnLanguage [j, 1])) {
					size = float.Parse (sizeDependsOnLanguage [j, 2], System.Globalization.CultureInfo.InvariantCulture);
					textObject.transform.localScale = new Vector3 (size, size, 0);
				} 
			}
			
		}
		
	}
	
	void Start(){
		// Time.timeScale is global and outlives scene loads, so a previous pause or game over
		// would leave it at 0.
		Time.timeScale = 1;
		
		for (int i=0; i<ufolights.Length; i++) {
			ufolights[i] = GameObject.Find("ufolight"+(i+1)).GetComponent<Light>();
		}
		ufoclassic = GameObject.Find ("classicufo");
		ufo = GameObject.Find ("ufo");
		ufotransform = GameObject.Find ("ufotransform");
		
		//other game objects
		GUICamera = GameObject.Find ("GUI Camera");
		shootbutton = GameObject.Find ("shootbutton");
		
		//set saved values
		if (!PlayerPrefs.HasKey ("audioOn")) {
			// A first run defaults to audio on.
			PlayerPrefs.SetInt ("audioOn", 1);
		}
		audioOn = PlayerPrefs.GetInt ("audioOn") == 1;
		gyroscopeOn = PlayerPrefs.GetInt ("gyroscopeOn") == 1;
		
		if (!gyroscopeOn) {
			// Joystick mode turns off the gyro controller and starts the camera at a fixed yaw.
			// Gyroscope mode turns off the joystick controller and the GUI camera instead.
			GameObject.Find ("Main Camera").GetComponent<Gyro>().enabled = false;
			GameObject.Find ("Main Camera").transform.rotation = Quaternion.Euler (0, 41.08456f, 0);
		} else {
			GameObject.Find ("Main Camera").GetComponent<JoystickCamera> ().enabled = false;
			GUICamera.SetActive (false);
		}
		audioTex = GameObject.Find ("audioonTex");
		if (audioOn) {
			audioTex.GetComponent<Renderer>().material.mainTexture = ticked;
			AudioListener.volume = 1;
		} else {
			audioTex.GetComponent<Renderer>().material.mainTexture = unticked;
			AudioListener.volume = 0;
		}
		
		//adjust pausebutton to screen size
		pausebutton = GameObject.Find ("pausebutton").GetComponent<GUITexture>();
		// Square, with a side of 7.5% of the screen width, centred horizontally and 0.5% of the
		// height below the top. For a 1000×600 screen: side 75, x −37.5, y 300 − 75 − 3 = 222.
		pausebutton.pixelInset = new Rect (0-Screen.width*0.075f/2, Screen.height / 2 - Screen.width * 0.075f - Screen.height * 0.005f, Screen.width * 0.075f, Screen.width * 0.075f);
		
		endGame = GameObject.Find ("endGame");
		pauseGame = GameObject.Find ("pauseGame");
		
		//set crosshair position and size
		crosshair = GameObject.Find ("crosshair").GetComponent<GUITexture>();
		crosshair.pixelInset = new Rect(0-Screen.height*0.1f/2, 0-Screen.height*0.1f/2, Screen.height*0.1f, Screen.height*0.1f);
		
		//set points position and size
		points = GameObject.Find ("points").GetComponent<GUIText>();
		points.fontSize = (int)(Screen.width*0.1f);		
		// The font is 10% of the screen width. The offset pins the text to the top-left, inset by
		// 15% of the font size.
		points.pixelOffset = new Vector2 (0-Screen.width/2 + points.fontSize*0.15f, Screen.height/2 - points.fontSize*0.15f);
		
		gui = GameObject.Find ("gui");

		//set hearts position and size
		float heartSize = Screen.width*0.05f;
		for (int i=0; i<hearts.Length; i++) {
			hearts[i]  = GameObject.Find("heart"+(i+1)).GetComponent<GUITexture>();
			// (5 − i) puts heart1 leftmost and heart5 nearest the right. At width 800 the size is
			// 40, heart5 sits at x 350 and heart1 at x 150.
			hearts[i].pixelInset = new Rect(Screen.width/2-heartSize*1.25f*(5-i), Screen.height/2-heartSize*1.25f, heartSize, heartSize);
		}
		
		//set the hitscreen colour to full screen size
		hitscreen = GameObject.Find ("hitscreen");
		hitscreen.GetComponent<GUITexture>().pixelInset = new Rect (0 - Screen.width / 2, 0 - Screen.height / 2, Screen.width, Screen.height);
		
		// GameObject.Find does not return inactive objects, so these screens must be found above
		// before they are hidden here.
		endGame.SetActive (false);
		pauseGame.SetActive (false);
		
		//16 spawn points for animals
		for (int i=0; i<freeSlots.Length; i++) {
			freeSlots[i] = true;
		}     
		
		//for testing with mouse
		if (!Application.isEditor) {
			// Mouse look is kept only when running in the editor.
			GameObject.Find ("Main Camera").GetComponent<MouseLook> ().enabled = false;
		}
		
		// First spawn comes after 5 to 15 seconds.
		waitTime = Random.Range (lower, upper);
	}
	
	public bool getGyro() {
		return gyroscopeOn;
	}
	
	void OnGUI() {

	}
	
	/// <summary>
	/// Each increment tightens the spawn delay in stages. upper drops 15→5 in steps of 1, then
	/// lower drops 5→2, then upper drops 5→2 by 0.25, then lower drops 2→1 by 0.1.
	/// </summary>
	public void addPoints(int p, bool increment) {
		
		//increase difficulty by reducing times between new animals spawning
		if (increment) {
			if(upper > 5) {
				upper--;
			} else if (lower > 2) {
				lower--;
			} else if (upper > 2) {
				upper-=0.25f;
			} else if (lower > 1) {
				lower-=0.1f;
			}
		}
		
		// Stopping running tweens lets rapid hits restart the blink instead of stacking fades.
		iTween.Stop (points.gameObject);
		totalpoints += p;
		iTween.FadeTo (points.gameObject, iTween.Hash ("alpha", 0, "time", 0.1f, "easetype", iTween.EaseType.linear));
		iTween.FadeTo (points.gameObject, iTween.Hash ("alpha", 1, "delay", 0.2f, "time", 0.1f, "easetype", iTween.EaseType.linear));
		
		// The text fades out over 0.1 s and back in from 0.2 s, and the coroutine swaps the number
		// at 0.1 s while it is invisible.
		StartCoroutine (changePoints ());
	}

	IEnumerator changePoints() {
		yield return new WaitForSeconds (0.1f);
		//change the number at halfway - i.e. when text is totally invisible
		points.text = totalpoints.ToString ();
	}
	
	public void playerHit() {
		
		iTween.FadeTo (hitscreen, iTween.Hash ("alpha", 1, "time", 0.2f, "easetype", iTween.EaseType.linear));
		iTween.FadeTo (hitscreen, iTween.Hash ("alpha", 0, "time",  0.5f, "delay", 0.25f, "easetype", iTween.EaseType.linear));
		
		//play sound
		GetComponent<AudioSource>().clip = hitSounds [Random.Range (0, hitSounds.Length)];
		GetComponent<AudioSource>().Play ();
			
		// Dims the heart at the current hit count, then counts the hit. The fifth hit makes lives
		// 5 and ends the game.
		iTween.FadeTo (hearts [lives++].gameObject, iTween.Hash ("alpha", 0.1f, "time",  0.5f, "easetype", iTween.EaseType.linear));
		
		//Show the game over screen when the player is hit 5 times
		if (lives > 4) {
			endGame.SetActive (true);
			
			// Freezes everything driven by scaled time, including Player's shooting check and the
			// spawn timer.
			Time.timeScale = 0.0f;
			hitscreen.SetActive (false);
			gui.SetActive (false);
			GameObject.Find ("youscored").GetComponent<TextMesh> ().text = totalpoints.ToString ();

			GameObject.Find ("Main Camera").GetComponent<Gyro>().enabled = false;
			GameObject.Find ("Main Camera").GetComponent<MouseLook>().enabled = false;
			GameObject.Find ("Main Camera").GetComponent<JoystickCamera>().enabled = false;

			GUICamera.SetActive(false);
			shootbutton.SetActive(false);
			
			//save high score
			if(PlayerPrefs.GetInt("points")<=totalpoints)
				PlayerPrefs.SetInt("points", totalpoints);
			
		}
	}
	
	/// <summary>
	/// pos is the slot index given to the alien's spawnPoint at spawn time, from 0 to 15.
	/// </summary>
	public void clearSpawnPoint(int pos) {
		freeSlots [pos] = true;
	}
	
	/// <summary>
	/// Undoes the pause screen. It re-enables only the camera controller for the current mode,
	/// which may have changed through controlsPressed.
	/// </summary>
	public void resumePressed() {
		hitscreen.SetActive (true);
		pauseGame.SetActive (false);
		Time.timeScale = 1.0f;
		gui.SetActive (true);
		
		//unpause audio
		AudioListener.pause = false;

		if (gyroscopeOn) {
			GameObject.Find ("Main Camera").GetComponent<Gyro>().enabled = true;
		} else {
			GameObject.Find ("Main Camera").transform.eulerAngles = new Vector3 (GameObject.Find ("Main Camera").transform.eulerAngles.x, GameObject.Find ("Main Camera").transform.eulerAngles.y, 0);
			GameObject.Find ("Main Camera").GetComponent<JoystickCamera> ().enabled = true;
			GUICamera.SetActive (true);
			shootbutton.SetActive(true);
		}
		if (Application.isEditor) {
			GameObject.Find ("Main Camera").GetComponent<MouseLook> ().enabled = true;
		}
		if (audioOn) {
			// Pausing forced volume to 0, so it comes back only if audio is on. audioPressed
			// itself never sets the volume.
			AudioListener.volume = 1;
		} 
		
	}
	
	public void audioPressed() {
		audioOn = !audioOn;
		if (audioOn) {
			GameObject.Find ("audioonTex").GetComponent<Renderer>().material.mainTexture = ticked;
			PlayerPrefs.SetInt ("audioOn", 1);
		} else {		
			GameObject.Find ("audioonTex").GetComponent<Renderer>().material.mainTexture = unticked;			
			PlayerPrefs.SetInt ("audioOn", 0);
		}
	}
	
	/// <summary>
	/// Only saves the choice and relabels the button. The new mode's controller is switched on when
	/// resumePressed runs.
	/// </summary>
	public void controlsPressed() {
		gyroscopeOn = !gyroscopeOn;
		if (gyroscopeOn) {
			GameObject.Find ("controls").GetComponent<TextMesh> ().text = lm.GetTextValue ("Gyroscope");
			PlayerPrefs.SetInt ("gyroscopeOn", 1);
		} else {
			GameObject.Find ("controls").GetComponent<TextMesh> ().text = lm.GetTextValue ("Joystick");
			PlayerPrefs.SetInt ("gyroscopeOn", 0);
		}
		if (PlayerPrefs.GetString ("language").Equals ("ar") || PlayerPrefs.GetString ("language").Equals ("fa")) {
			GameObject.Find ("controls").GetComponent<TextMesh> ().text = ArabicSupport.ArabicFixer.Fix (GameObject.Find ("controls").GetComponent<TextMesh> ().text);
		}
	}
	
	/// <summary>
	/// At rest the sphere spins at −50°/s and the craft turns. Every 10 s a pass moves ufo 30
	/// units/s along local z until it crosses ±37, about 2.5 s for 74 units. Then the volume drops,
	/// the timer resets and the direction flips.
	/// </summary>
	void Update () {
		
		//UFO code
		bool halt = true;
		float speed = -50;
		ufopasstime += Time.deltaTime;
		
		//wait for 10 secs to let ufo pass
		if (ufopasstime>10) {
			
			//swap from left to right, right to left and give time to turn around
			if (left) {
				if (ufo.transform.localPosition.z < 37.0f) {
					halt=false;
					speed=-100;
					ufoclassic.GetComponent<AudioSource>().volume = 1;
					ufo.transform.localPosition += new Vector3(0.0f,0.0f,Time.deltaTime*30);
				} else {
					ufoclassic.GetComponent<AudioSource>().volume = 0.5f;
					ufopasstime=0;
					left=false;
				}
			} else {
				if (ufo.transform.localPosition.z > -37.0f) {
					halt=false;
					speed=-100;
					ufoclassic.GetComponent<AudioSource>().volume = 1;
					ufo.transform.localPosition -= new Vector3(0.0f,0.0f,Time.deltaTime*30);
				} else {
					ufoclassic.GetComponent<AudioSource>().volume = 0.5f;
					ufopasstime=0;
					left=true;
				}
			}
			
		}
		
		//flash lights around the outside of the craft
		ufolighttime += Time.deltaTime;
		// Every 0.06 s the red light steps to the next of 13, wrapping to 0. One lap takes 0.78 s.
		// The others flicker white at intensity 5 to 6.
		if (ufolighttime > 0.06f) {
			ufolighttime = 0.0f;
			if(++ufolightcounter==ufolights.Length) {
				ufolightcounter=0;
			}
		}
		for (int i=0; i<ufolights.Length; i++) {
			if (i==ufolightcounter) {
				ufolights[i].intensity = 8.0f;
				ufolights[i].color = Color.red;
			} else { 
				ufolights[i].color = Color.white;
				ufolights[i].intensity = Random.Range(5f,6f);
			}
		}
		
		//spin sphere
		ufoclassic.transform.localEulerAngles += new Vector3( 0 ,Time.deltaTime*speed,0);
		if (halt) {
			
			//spin craft
			float spinSpeed = 20;
			if (left) {
				spinSpeed = -20;
			}
			ufotransform.transform.localEulerAngles += new Vector3( 0 ,Time.deltaTime*spinSpeed,0);
		}
		
		//show pause screen
		if (Input.GetMouseButton (0) && 
		    pausebutton.HitTest (Input.mousePosition) && 
		    !endGame.activeInHierarchy) {
			
			pauseGame.SetActive (true);
			
			Time.timeScale = 0.0f;
			gui.SetActive (false);
			hitscreen.SetActive (false);
			
			AudioListener.pause = true;
			AudioListener.volume = 0;
			
			GameObject.Find ("Main Camera").GetComponent<Gyro>().enabled = false;
			GameObject.Find ("Main Camera").GetComponent<MouseLook>().enabled = false;
			GameObject.Find ("Main Camera").GetComponent<JoystickCamera>().enabled = false;

			GUICamera.SetActive(false);
			shootbutton.SetActive(false);
			
		}
		
		//if some spawn points are free then randomly select one and spawn something there
		counter += Time.deltaTime;
		if (counter > waitTime) {
			int pos = Random.Range (0, freeSlots.Length);
			int byPass = 0;
			// Redraws random slots until a free one turns up, giving up at a fixed limit. When it
			// gives up, nothing spawns this round, but the delay is still redrawn and counter
			// reset.
			while (!freeSlots [pos] && byPass<=50) {
				pos = Random.Range (0, freeSlots.Length);
				byPass++;
			}
			if (byPass <= 50) {
				//set the spawn
				GameObject spawn = GameObject.Find ("Spawn" + (pos + 1).ToString ());     
				instanceAnimal = (GameObject)Instantiate (prefabAnimal, spawn.transform.position, spawn.transform.rotation);       
				//pass the unique position in the spawns array to the Alien class
				instanceAnimal.GetComponentInChildren<Alien> ().spawnPoint = pos;
				freeSlots [pos] = false;
			}
			
			waitTime = Random.Range (lower, upper);
			counter = 0;
		}
		
	}
}
