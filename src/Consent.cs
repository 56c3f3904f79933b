/*
 * Consent dialog shown until the player accepts. Awake hides it if the HasConsent pref exists;
 * otherwise SetupRect sizes the panel, dialog, text and both buttons from the screen size. Button1
 * opens a privacy policy page and Button2 stores consent and hides the dialog. Other menu scripts
 * find the active Consent object by name and ignore input while it shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class Consent : MonoBehaviour {


	void Awake () {
		if (PlayerPrefs.HasKey ("HasConsent")) {
			gameObject.SetActive(false);
		}
		else {
			SetupRect(GetComponent<RectTransform>(), new Vector2(Screen.width,Screen.height), Vector2.zero,-1,false,false);
			
			SetupRect(transform.FindChild("Dialog").GetComponent<RectTransform>(), new Vector2(Screen.height*0.9f,Screen.height*0.5f), Vector2.zero,-1,false,false);
			SetupRect(transform.FindChild("Dialog/DialogText").GetComponent<RectTransform>(), new Vector2(Screen.height*0.8f,Screen.height*0.4f), Vector2.zero,(int)(Screen.height*0.0425f),false,false);
			SetupRect(transform.FindChild("Dialog/DialogButton1").GetComponent<RectTransform>(), new Vector2(Screen.height*0.22f,Screen.height*0.06f), new Vector2(Screen.height*0.275f,Screen.height*0.01f),-1,true,false);
			SetupRect(transform.FindChild("Dialog/DialogButton2").GetComponent<RectTransform>(), new Vector2(Screen.height*0.35f,Screen.height*0.12f), new Vector2(0,Screen.height*-0.15f),-1,true,true);
		}
	}

	/// <summary>
	/// Buttons get a font half their height and an optional image; for other elements a fontSize of
	/// -1 keeps the current font.
	/// </summary>
	void SetupRect(RectTransform rect, Vector2 size, Vector2 pos, int fontSize, bool button, bool hasImage) {
		rect.sizeDelta = size;
		rect.anchoredPosition = pos;
		
		if (button) {
			// Example: Button1 is 0.06 of screen height tall, so its font is 0.03 of screen
			// height.
			rect.FindChild("Text").GetComponent<Text>().fontSize = (int)(rect.sizeDelta.y*0.5f);
			
			if (hasImage) {
				RectTransform imageRect = rect.FindChild ("Image").GetComponent<RectTransform> ();
				
				imageRect.anchoredPosition = new Vector2 (Screen.height * 0.025f, 0);
				imageRect.sizeDelta = new Vector2 (Screen.height * 0.07f, Screen.height * 0.07f);
			}
		}
		else {
			if (fontSize != -1) {
				rect.GetComponent<Text>().fontSize = fontSize;
			}
		}
	}
	
	public void ButtonPressed(Button button) {
		if (button.name.Equals ("DialogButton1")) {
			Application.OpenURL("http://www.google.com/intl/en/policies/privacy/partners/");
		}
		else if (button.name.Equals ("DialogButton2")) {
			// Awake checks only HasKey, so any stored value counts as consent.
			PlayerPrefs.SetInt ("HasConsent", 1);
			gameObject.SetActive(false);
		}
	}
}
