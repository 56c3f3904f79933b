/*
 * Opens the language list on release, unless the consent dialog is active.
 */
using UnityEngine;
using ArabicSupport;

public class LanguageB : MonoBehaviour {


	void OnMouseUp() {
		if (GameObject.Find ("Consent"))
			return;
		GameObject.Find("Terrain").GetComponent<StartMenu>().showLanguages(true);
	}
}
