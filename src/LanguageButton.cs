/*
 * Language entry that tints its child label cyan while pressed. On release it hides the language
 * list and passes its own object name to changeLanguage, so that name selects the language.
 */
using UnityEngine;
using ArabicSupport;

public class LanguageButton : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown() {
		transform.FindChild ("name").GetComponent<TextMesh> ().color = Color.cyan;
	}
	
	void OnMouseUp() {
		transform.FindChild ("name").GetComponent<TextMesh> ().color = Color.white;
		
		StartMenu menu = GameObject.Find("Terrain").GetComponent<StartMenu>();
		menu.showLanguages(false);
		menu.changeLanguage(transform.name);
	}

}
