/*
 * Drives level 0 through the same Host commands a player's clicks produce and reads back labels,
 * sizes, PlayerPrefs and printed output. Every test begins with Play.Fresh, which sets the device
 * culture, clears PlayerPrefs and starts the host, so tests share no saved state. Inside a test, a
 * second Host.Start keeps PlayerPrefs, which is how the tests check that consent, language, score
 * and control mode survive a restart. Play.Printed captures console output for actions that only
 * print, such as the ad request, the partner link and quitting.
 */
using System;
using SmartLocalization;
using UnityEngine;
using Xunit;

/// <summary>Level 0: the menu.</summary>
public class MenuTests
{
	[Fact]
	public void ConsentShowsOnFirstStartBlocksTheMenuAndGoesForGood()
	{
		// With consent false, Fresh skips its DialogButton2 click, so the consent dialog is still
		// open here.
		Play.Fresh(consent: false);
		Assert.Equal(new Vector2(1280, 720), GameObject.Find("Consent").GetComponent<RectTransform>().sizeDelta);
		Assert.Equal(new Vector2(648, 360), GameObject.Find("Dialog").GetComponent<RectTransform>().sizeDelta);
		// Both clicks land while the full-screen consent layer is up, so neither may load level 1
		// nor open the language list.
		Host.Run("click Play");
		Host.Run("click LanguageButton");
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(GameObject.Find("Languages"));
		// DialogButton1 only prints the partner link; the dialog has to stay open afterwards.
		Assert.Contains("privacy/partners", Play.Printed(() => Host.Run("click DialogButton1")));
		Assert.True(GameObject.Find("Consent"));
		// DialogButton2 is the button Fresh clicks to accept.
		Host.Run("click DialogButton2");
		Assert.False(GameObject.Find("Consent"));
		// Restarting without clearing PlayerPrefs shows the accepted consent is remembered.
		Host.Start();
		Assert.False(GameObject.Find("Consent"));
	}

	[Fact]
	public void MenuShowsLabelsScoreSensitivityFlagAndMoves()
	{
		// With empty PlayerPrefs the device culture es-ES picks Spanish labels and the Spanish
		// flag.
		Play.Fresh(systemLanguage: "es-ES");
		Assert.Equal("Jugar", Play.Text("Play"));
		Assert.Equal("Récord : 0", Play.Text("Score"));
		Assert.Equal(new[] { 0.045f, 0.14f }, new[] { GameObject.Find("Score").transform.localScale.x, GameObject.Find("Play").transform.localScale.x });
		Assert.Equal("50 %", Play.Text("Percent"));
		Assert.Equal("Spanish flag", GameObject.Find("LanguagePlane").GetComponent<Renderer>().material.name);
		// The loading object is inactive on this first start but active after the restart below,
		// which has saved prefs.
		Assert.False(Play.Obj("loading").activeSelf);

		// The culture is still es-ES, so English labels after the restart prove the saved language
		// wins over the device language.
		PlayerPrefs.SetString("language", "en");
		PlayerPrefs.SetInt("points", 120);
		Host.Start();
		Assert.Equal("Play", Play.Text("Play"));
		Assert.Equal("High Score : 120", Play.Text("Score"));
		Assert.True(Play.Obj("loading").activeSelf);

		// Positions, spin and the red light are sampled before a 0.1 s wait, and each must have
		// changed after it.
		Vector3 alien = GameObject.Find("menualien").transform.position, animal = GameObject.Find("menuanimal").transform.position;
		float spin = GameObject.Find("ufotransform").transform.localEulerAngles.y;
		string red = Play.RedLight();
		Host.Wait(0.1f);
		Assert.NotEqual(red, Play.RedLight());
		Assert.NotEqual(spin, GameObject.Find("ufotransform").transform.localEulerAngles.y);
		Assert.True(GameObject.Find("menualien").transform.position.y > alien.y);
		Assert.True(GameObject.Find("menuanimal").transform.position.y > animal.y);
	}

	[Fact]
	public void ArrowsStepSensitivityByFiveWithinFiveToHundred()
	{
		Play.Fresh();
		// The default of 50 steps by 5 per click: right gives 55, then two lefts give 45.
		Host.Run("click right");
		Assert.Equal("55 %", Play.Text("Percent"));
		Assert.Equal(55, PlayerPrefs.GetInt("Sensitivity"));
		Host.Run("click left");
		Host.Run("click left");
		Assert.Equal("45 %", Play.Text("Percent"));

		// The value is set straight at each bound; a further click outward must leave it
		// unchanged.
		PlayerPrefs.SetInt("Sensitivity", 100);
		Host.Run("click right");
		Assert.Equal(100, PlayerPrefs.GetInt("Sensitivity"));
		PlayerPrefs.SetInt("Sensitivity", 5);
		Host.Run("click left");
		Assert.Equal(5, PlayerPrefs.GetInt("Sensitivity"));
	}

	[Fact]
	public void ControlModeToggleIsLabelledSavedAndMovesSens()
	{
		Play.Fresh();
		// The third argument rounds both values to 3 decimals before comparing.
		Assert.Equal(42.5f, GameObject.Find("Sens").transform.position.x, 3);
		Host.Run("click Gyroscope");
		// The 0.3 s wait lets Sens finish moving before its new position is checked.
		Host.Wait(0.3f);
		Assert.Equal("Joystick", Play.Text("Gyroscope"));
		Assert.Equal(0, PlayerPrefs.GetInt("gyroscopeOn"));
		Assert.Equal(53.60563f, GameObject.Find("Sens").transform.position.x, 3);

		PlayerPrefs.SetString("language", "ar");
		// After a restart in Arabic, Sens is already at the joystick position, so the mode is
		// restored from gyroscopeOn.
		Host.Start();
		Assert.Equal(53.60563f, GameObject.Find("Sens").transform.position.x, 3);
		Host.Run("click Gyroscope");
		Assert.Equal(1, PlayerPrefs.GetInt("gyroscopeOn"));
		AssertShapedArabic(Play.Text("Gyroscope"), LanguageManager.Instance.GetTextValue("Gyroscope"));
	}

	/// <summary>Every Arabic letter in its presentation form, in reverse order.</summary>
	internal static void AssertShapedArabic(string shown, string plain)
	{
		// Equal lengths mean no letters merged into ligatures; each character must be a space or
		// at least U+FB50, the start of the Arabic presentation forms.
		Assert.Equal(plain.Length, shown.Length);
		foreach (char c in shown)
			Assert.True(c == ' ' || c >= '\uFB50', "unshaped letter " + ((int)c).ToString("X4"));
	}

	[Fact]
	public void LanguageDialogRelabelsSwapsFlagSavesAndCloses()
	{
		Play.Fresh();
		Host.Run("click LanguageButton");
		Assert.True(GameObject.Find("Languages"));
		// While the language list is open, clicking Play must not load a level.
		Host.Run("click Play");
		Assert.Equal(0, Application.loadedLevel);
		Host.Run("click Spanish");
		Assert.False(GameObject.Find("Languages"));
		Assert.Equal("Jugar", Play.Text("Play"));
		Assert.Equal("es", PlayerPrefs.GetString("language"));
		Assert.Equal("Spanish flag", GameObject.Find("LanguagePlane").GetComponent<Renderer>().material.name);
		Assert.Equal(0.045f, GameObject.Find("Score").transform.localScale.x, 4);
		Assert.False(Play.Obj("loading").activeSelf);

		// The menu component on Terrain holds the Thai font that a Thai choice must put on the
		// labels.
		StartMenu menu = GameObject.Find("Terrain").GetComponent<StartMenu>();
		Host.Run("click LanguageButton");
		Host.Run("click Thai");
		Assert.Same(menu.thai, GameObject.Find("Play").GetComponent<TextMesh>().font);
		Host.Run("click LanguageButton");
		Host.Run("click Farsi");
		AssertShapedArabic(Play.Text("Play"), LanguageManager.Instance.GetTextValue("Play"));
		// The Farsi button's own name is compared with a fixed presentation-form string.
		Assert.Equal("\uFBFD\uFEB3\uFEAD\uFE8E\uFED3", Play.Obj("Farsi").transform.FindChild("name").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void PlayShowsLoadingLoadsTheGameAndAsksForAnAd()
	{
		Play.Fresh();
		// OnMouseDown followed by OnMouseUp stands for a click; the up message is where the ad
		// request is printed.
		GameObject.Find("Play").SendMessage("OnMouseDown");
		Assert.Contains("Interstitial", Play.Printed(() => GameObject.Find("Play").SendMessage("OnMouseUp")));
		Assert.True(GameObject.Find("loadingScreen"));
		Assert.Equal("Loading...", GameObject.Find("loading").GetComponent<GUIText>().text);
		Assert.Equal(0, Application.loadedLevel);
		// The loading screen shows first, and level 1 is loaded only on the next frame.
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		Play.Fresh();
		// Quit both prints and sets the engine's quit flag.
		Assert.Contains("Quit", Play.Printed(() => Host.Run("click Quit")));
		Assert.True(Engine.quit);
	}
}
