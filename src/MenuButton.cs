/*
 * Main menu text buttons. Presses are ignored while the consent dialog is active or StartMenu
 * shows a dialog. Releasing Play shows the loading screen, loads scene 1 and shows an
 * interstitial. Gyroscope flips the gyroscopeOn pref, relabels itself and slides the Sens object.
 * Quit exits.
 */
using UnityEngine;
using System;
using ArabicSupport;

public class MenuButton : MonoBehaviour {

	public TextMesh text;
	/// <summary>
	/// Once Play is released, this blocks further releases until the new scene takes over.
	/// </summary>
	private bool loading;

	private GameObject textObject;

	void Start () {
		textObject = text.gameObject;

		// With gyroscope mode saved, Sens starts where the toggle would move it, at x 42.5 and z
		// 46.5.
		if (PlayerPrefs.GetInt ("gyroscopeOn") == 1) {
			GameObject.Find("Sens").transform.position=new Vector3(42.5f,GameObject.Find("Sens").transform.position.y,46.5f);
		}
	}

	void OnMouseDown() {
		if (GameObject.Find ("Consent"))
			return;

		if (GameObject.Find("Terrain").GetComponent<StartMenu>().dialogShown) {
			return;
		}


		 text.color = Color.yellow;
	}
	
	void OnMouseUp() {
		if (GameObject.Find ("Consent"))
			return;

		if (loading || GameObject.Find("Terrain").GetComponent<StartMenu>().dialogShown) {
			return;
		}

		if (textObject==GameObject.Find("Play")) {
			loading=true;

			GameObject.Find("Terrain").GetComponent<StartMenu>().showLoadingScreen();

			Application.LoadLevel(1);

			GameObject.Find("Camera").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
		else if (textObject==GameObject.Find("Gyroscope")) {
				
			if (PlayerPrefs.GetInt ("gyroscopeOn") == 1) {
				// The label shows the mode just switched to: turning the gyroscope off shows the
				// Joystick text.
				GameObject.Find ("Gyroscope").GetComponent<TextMesh> ().text = GameObject.Find ("Terrain").GetComponent<StartMenu>().getText("Joystick");
				PlayerPrefs.SetInt ("gyroscopeOn", 0);
				iTween.MoveTo (GameObject.Find ("Sens"), iTween.Hash ("x", 53.60563f, "z", 42.91893f, "time", 0.25f, "easetype", iTween.EaseType.linear));
			} else {
				GameObject.Find ("Gyroscope").GetComponent<TextMesh> ().text = GameObject.Find ("Terrain").GetComponent<StartMenu>().getText("Gyroscope");
				PlayerPrefs.SetInt ("gyroscopeOn", 1);
				iTween.MoveTo (GameObject.Find ("Sens"), iTween.Hash ("x", 42.5f, "z", 46.5f, "time", 0.25f, "easetype", iTween.EaseType.linear));
			}

			// For ar and fa the new label is passed through ArabicFixer.Fix so it displays right
			// to left.
			if (PlayerPrefs.GetString ("language").Equals ("ar") || PlayerPrefs.GetString ("language").Equals ("fa")) {
				GameObject.Find ("Gyroscope").GetComponent<TextMesh> ().text = ArabicFixer.Fix (GameObject.Find ("Gyroscope").GetComponent<TextMesh> ().text);
			}
		}
		else if (textObject==GameObject.Find("Quit")) {
			Application.Quit();
		}

		 // Only reached when no early return fired, so a blocked press keeps its colour.
		 text.color = Color.white;
	}

}
