/*
 * In-game menu text that turns yellow while pressed. On release it works out which button it is by
 * comparing itself with objects found by name. Resume, audio and controls call StartGame. Quit and
 * quit2 load scene 0 and tryagain loads scene 1; each shows an interstitial and unpauses audio.
 */
using UnityEngine;
using ArabicSupport;

public class GameButton : MonoBehaviour {

	private StartGame script;

	void Start () {
		script=GameObject.Find("Terrain").GetComponent<StartGame>();
	}

	void OnMouseDown() {
		gameObject.GetComponent<TextMesh>().color = Color.yellow;
	}
	
	void OnMouseUp() {
		// GameObject.Find returns one active object with the name, so each button name must be
		// unique.
		if (gameObject == GameObject.Find("resume")) {
			script.resumePressed();
		}
		else if (gameObject == GameObject.Find("audioon")) {
			script.audioPressed();
		}
		else if (gameObject == GameObject.Find("controls")) {
			script.controlsPressed();
		}
		else if (gameObject == GameObject.Find("quit") || gameObject == GameObject.Find("quit2")) {
			Application.LoadLevel(0);
			GameObject.Find("Main Camera").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
			AudioListener.pause=false;
		}
		else if (gameObject == GameObject.Find ("tryagain")) {
			Application.LoadLevel (1);
			GameObject.Find ("Main Camera").GetComponent<GoogleMobileAdsDemoScript> ().ShowInterstitial ();
			AudioListener.pause = false;
		}
		gameObject.GetComponent<TextMesh>().color = Color.white;
	}
}
