/*
 * Plays level 1 end to end as xUnit facts. Each fact begins with Play.Fresh or Play.IntoGame, then
 * drives the game through Host.Run commands, Play helpers, single Engine.Frame steps or Host.Wait
 * spans, and checks objects looked up by name. GameObject.Find returns only active, undestroyed
 * objects, and an Object converts to false when null or destroyed. So Assert.True and Assert.False
 * on a found object test whether that object is currently live in the scene. ShootAlienAtTheTop is
 * shared by two facts and leaves the score at 50.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Level 1: the game.</summary>
public class GameTests
{
	/// <summary>
	/// Both are looked up on every read, so after a level load they find the new scene's objects;
	/// points throws NullReferenceException while no active "points" object exists.
	/// </summary>
	static GameObject ufo { get { return GameObject.Find("classicufo"); } }
	static string points { get { return GameObject.Find("points").GetComponent<GUIText>().text; } }

	/// <summary>
	/// Compares the pixelInset of a named GUITexture with a square of the given size, each of x, y,
	/// width and height within 0.01; so 260.4f passes against anything from about 260.39 to 260.41.
	/// </summary>
	static void AssertRect(float x, float y, float size, string name)
	{
		Rect r = GameObject.Find(name).GetComponent<GUITexture>().pixelInset;
		Assert.Equal(new[] { x, y, size, size }, new[] { r.x, r.y, r.width, r.height }, (a, b) => Math.Abs(a - b) < 0.01f);
	}

	/// <summary>Keeps what its object last collided with.</summary>
	class Bump : MonoBehaviour
	{
		/// <summary>
		/// Null until the first OnCollisionEnter that Physics.Step sends to this object; each later
		/// collision replaces it.
		/// </summary>
		public GameObject with;
		void OnCollisionEnter(Collision collision) { with = collision.gameObject; }
	}

	[Fact]
	public void GameStartsTranslatedLaidOutWithSavedControlsAndAudio()
	{
		Play.Fresh();
		Host.Run("click LanguageButton");
		Host.Run("click German");
		Host.Run("click Play");
		Host.Wait(0.1f);
		Assert.Equal("Nochmal", Play.Text("tryagain"));
		Assert.Equal("Gyroskop", Play.Text("controls"));
		AssertRect(-48, 260.4f, 96, "pausebutton");
		AssertRect(-36, -36, 72, "crosshair");
		AssertRect(240, 280, 64, "heart1");
		Assert.Equal(128, GameObject.Find("points").GetComponent<GUIText>().fontSize);
		Assert.False(GameObject.Find("shootbutton"));
		Assert.False(GameObject.Find("GUI Camera"));
		Assert.False(GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled);
		Assert.Equal(1, AudioListener.volume);

		// The tap, quit and Gyroscope clicks change the saved control choice, and audioOn is set
		// to 0 in PlayerPrefs before Play; so the next game must show joystick controls, start at
		// volume 0 and show the unticked audio texture.
		Host.Run("tap 640 700");
		Host.Run("click quit");
		Host.Run("click Gyroscope");
		PlayerPrefs.SetInt("audioOn", 0);
		Host.Run("click Play");
		Host.Wait(0.1f);
		Assert.True(GameObject.Find("shootbutton"));
		Assert.True(GameObject.Find("JoystickControl"));
		Assert.False(GameObject.Find("Main Camera").GetComponent<Gyro>().enabled);
		Assert.Equal(0, AudioListener.volume);
		Assert.Same(Play.Terrain().unticked, Play.Obj("audioonTex").GetComponent<Renderer>().material.mainTexture);
	}

	[Fact]
	public void AliensSpawnRiseThrowAtTheTopAndSinkAndRise()
	{
		Play.IntoGame();
		GameObject alien = Play.WaitFor("Alien(Clone)", 15.1f);
		int spawn = alien.GetComponent<Alien>().spawnPoint;
		// spawnPoint counts from 0 while the markers are named from 1: a spawnPoint of 2 is
		// compared with Spawn3's x, to 3 decimals.
		Vector3 at = GameObject.Find("Spawn" + (spawn + 1)).transform.position;
		Assert.Equal(at.x, alien.transform.position.x, 3);
		Assert.False(Play.Field<bool[]>(Play.Terrain(), "freeSlots")[spawn]);
		// One frame after spawning, the alien must be near y = -6, to 1 decimal; 4.1 s later it
		// must be at y = 0, the top of its rise.
		Engine.Frame();
		Assert.Equal(-6, alien.transform.position.y, 1);
		Host.Wait(4.1f);
		Assert.Equal(0, alien.transform.position.y, 2);
		Rock2 rock = GameObject.Find("Rock(Clone)").GetComponent<Rock2>();
		Assert.False(rock.go);
		// Added before the rock is thrown, so any collision in its first 0.1 s of flight would
		// show in bump.with, which must still be null.
		Bump bump = rock.gameObject.AddComponent<Bump>();
		Host.Wait(1.4f);
		Assert.True(rock.go);
		Host.Wait(0.1f);
		Assert.Null(bump.with);
		// 2.4 s later the alien has sunk to about y = -3, and 2 s after that it has risen back to
		// 0.
		Host.Wait(2.4f);
		Assert.Equal(-3, alien.transform.position.y, 1);
		Host.Wait(2);
		Assert.Equal(0, alien.transform.position.y, 1);
	}

	/// <summary>An alien at its top: its points, a star and a popup; it sinks and frees its spawn point.</summary>
	static void ShootAlienAtTheTop()
	{
		GameObject alien = Play.WaitFor("Alien(Clone)");
		// The 4.5 s wait lets the alien finish its rise, which in the spawn fact took just over
		// 4.1 s.
		Host.Wait(4.5f);
		Play.Aim(alien.transform.position);
		Host.Run("tap 640 360");
		Host.Wait(0.2f);
		Assert.Equal("50", points);
		Assert.Equal("50", GameObject.Find("Score(Clone)").GetComponent<TextMesh>().text);
		Assert.True(GameObject.Find("Star(Clone)"));
		// Read before the wait, while the alien still exists; 1.6 s later the same reference
		// converts to false once destroyed, and its slot must be free again.
		int spawn = alien.GetComponent<Alien>().spawnPoint;
		Host.Wait(1.6f);
		Assert.False(alien);
		Assert.True(Play.Field<bool[]>(Play.Terrain(), "freeSlots")[spawn]);
	}

	[Fact]
	public void ShotsScoreAliensRocksAndTheUfo()
	{
		Play.IntoGame();
		ShootAlienAtTheTop();
		GameObject rock = null;
		// Runs at most 20 * 60 = 1200 frames and stops at the first Rock(Clone) that is live, has
		// go set and is within 12 units of the origin; if none appears, rock stays null and the
		// aim below throws.
		for (int i = 0; i < 20 * 60 && rock == null; i++)
		{
			Engine.Frame();
			GameObject r = GameObject.Find("Rock(Clone)");
			rock = r && r.GetComponent<Rock2>().go && Vector3.Distance(r.transform.position, Vector3.zero) < 12 ? r : null;
		}
		Play.Aim(rock.transform.position);
		Host.Run("tap 640 360");
		Host.Wait(0.2f);
		// The score adds up: 50 for the alien, plus 40 for the rock gives 90, plus the ufo's 10
		// gives 100.
		Assert.Equal("90", points);
		Assert.True(GameObject.Find("RockBroken(Clone)"));
		Host.Wait(0.3f);
		Play.Aim(ufo.transform.position);
		Host.Run("tap 640 360");
		Host.Wait(0.2f);
		Assert.Equal("100", points);

		// Starts a second game in joystick mode: tapping the button must show the beam at once,
		// and one frame later the button's background alpha is 0.1.
		Play.IntoGame(joystick: true);
		Play.Tap("button");
		Assert.True(GameObject.Find("beam"));
		Engine.Frame();
		Assert.Equal(0.1f, GameObject.Find("buttonback").GetComponent<GUITexture>().color.a);
	}

	[Fact]
	public void RocksThatReachTheCameraTakeHeartsAndTheFifthEndsTheGame()
	{
		Play.IntoGame();
		Play.Aim(ufo.transform.position);
		Host.Run("tap 640 360");
		// The ufo shot scores 10. The loop then runs up to 120 * 60 = 7200 frames until the first
		// heart's alpha leaves 1; at that point the hit flash shows and the second heart must
		// still be full.
		for (int i = 0; i < 120 * 60 && GameObject.Find("heart1").GetComponent<GUITexture>().color.a == 1; i++)
			Engine.Frame();
		Assert.True(GameObject.Find("hitscreen").GetComponent<GUITexture>().color.a > 0);
		Assert.True(GameObject.Find("heart2").GetComponent<GUITexture>().color.a == 1);
		// Runs on until gameover appears. The final score is the ufo's 10, also saved under
		// "points", with heart1 faded to 0.1 and heart4 below full.
		for (int i = 0; i < 120 * 60 && !GameObject.Find("gameover"); i++)
			Engine.Frame();
		Assert.Equal("Game Over", Play.Text("gameover"));
		Assert.Equal("10", Play.Text("youscored"));
		Assert.Equal(0.1f, Play.Obj("heart1").GetComponent<GUITexture>().color.a, 3);
		Assert.True(Play.Obj("heart4").GetComponent<GUITexture>().color.a < 1);
		Assert.Equal(10, PlayerPrefs.GetInt("points"));
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndItsButtonsWork()
	{
		Play.IntoGame();
		// While paused, timeScale is 0 and audio is paused. The audioon and controls clicks save 0
		// for audioOn and gyroscopeOn, and resume keeps volume 0 and brings joystick controls.
		Play.Tap("pausebutton");
		Assert.Equal("Paused", Play.Text("paused"));
		Assert.True(GameObject.Find("paused"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Host.Run("click audioon");
		Assert.Equal(0, PlayerPrefs.GetInt("audioOn"));
		Assert.Same(Play.Terrain().unticked, GameObject.Find("audioonTex").GetComponent<Renderer>().material.mainTexture);
		Host.Run("click controls");
		Assert.Equal("Joystick", Play.Text("controls"));
		Assert.Equal(0, PlayerPrefs.GetInt("gyroscopeOn"));
		Host.Run("click resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Equal(0, AudioListener.volume);
		Assert.True(GameObject.Find("Main Camera").GetComponent<JoystickCamera>().enabled);
		Assert.True(GameObject.Find("shootbutton"));

		// The second audioon click turns sound back on, so after quitting to level 0 and starting
		// again the volume must be 1.
		Play.Tap("pausebutton");
		Host.Run("click audioon");
		Assert.Contains("Interstitial", Play.Printed(() => Host.Run("click quit")));
		Assert.Equal(0, Application.loadedLevel);
		Host.Run("click Play");
		Host.Wait(0.1f);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void TryAgainStartsAGameThatRunsAndMenuLeaves()
	{
		Play.IntoGame();
		// Five playerHit calls end the game. After try again, one frame passes before level 1 must
		// be loaded again, with gameover gone and aliens shootable.
		for (int i = 0; i < 5; i++)
			Play.Terrain().playerHit();
		Assert.Contains("Interstitial", Play.Printed(() => Host.Run("click tryagain")));
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(GameObject.Find("gameover"));
		ShootAlienAtTheTop();

		for (int i = 0; i < 5; i++)
			Play.Terrain().playerHit();
		// quit2 on the second game over leads back to level 0.
		Host.Run("click quit2");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void JoystickGyroscopeAndMouseTurnTheCamera()
	{
		Play.Fresh();
		// Sensitivity 20 is saved before Play. The camera's yaw is compared with a fixed value to
		// 2 decimals, and the half-second drag must add 2 * 31 = 62 degrees, to whole degrees.
		PlayerPrefs.SetInt("Sensitivity", 20);
		Host.Run("click Gyroscope");
		Host.Run("click Play");
		Transform eye = GameObject.Find("Main Camera").transform;
		Host.Wait(0.1f);
		float yaw = eye.eulerAngles.y;
		Assert.Equal(41.08456f, yaw, 2);
		Host.Run("drag 200 300 72 0 0.5");
		Assert.Equal(yaw + 2 * 31, eye.eulerAngles.y, 0);
		Assert.False(eye.GetComponent<MouseLook>().enabled);

		Play.IntoGame();
		Host.Run("tilt 90 0 0");
		// Worked with the same Quaternion stub: (0, 0, 1, 0) leaves (0, 0, 1) unchanged, Euler(90,
		// 0, 0) turns it to (0, -1, 0), and Euler(90, 90, 0) turns that to (-1, 0, 0). The
		// camera's forward must match this within 0.001 after the tilt.
		Vector3 ahead = Quaternion.Euler(90, 90, 0) * (Quaternion.Euler(90, 0, 0) * (new Quaternion(0, 0, 1, 0) * Vector3.forward));
		Assert.True(Vector3.Distance(ahead, GameObject.Find("Main Camera").transform.forward) < 0.001f);
		Assert.False(GameObject.Find("Main Camera").GetComponent<MouseLook>().enabled);
	}

	[Fact]
	public void UfoPassesEveryTenSecondsLouderWhileMovingAndIsShootable()
	{
		Play.IntoGame();
		Transform craft = GameObject.Find("ufo").transform, spin = GameObject.Find("ufotransform").transform;
		float turn = spin.localEulerAngles.y;
		Host.Wait(9.8f);
		// This comparison is exact: 9.8 s in, the ufo must still be at z = 37 while its spinning
		// part has turned. Within the next 3.5 s it reaches z = -37 or beyond, and its sound drops
		// from 1 to 0.5.
		Assert.Equal(37, craft.localPosition.z);
		Assert.NotEqual(turn, spin.localEulerAngles.y);
		Host.Wait(0.5f);
		Assert.True(craft.localPosition.z < 37);
		Assert.Equal(1, ufo.GetComponent<AudioSource>().volume);
		turn = spin.localEulerAngles.y;
		Host.Wait(3);
		Assert.True(craft.localPosition.z <= -37);
		Assert.Equal(0.5f, ufo.GetComponent<AudioSource>().volume);
		// The red light's state, as the string Play.RedLight gives, must change within 0.1 s.
		string red = Play.RedLight();
		Host.Wait(0.1f);
		Assert.NotEqual(red, Play.RedLight());
		Play.Aim(ufo.transform.position);
		Host.Run("tap 640 360");
		Host.Wait(0.2f);
		// The ufo alone is worth 10 points.
		Assert.Equal("10", points);
	}

	[Fact]
	public void LaserReachesWhatItPointsAtElseFarAhead()
	{
		Play.IntoGame();
		// Pointed straight up at nothing, the laser's second point sits at z = 5000. Pointed at
		// the ufo, that z must equal the distance from the laser's object to the ufo, to 2
		// decimals.
		Play.Aim(new Vector3(0, 100, 0));
		LineRenderer line = GameObject.Find("laser").GetComponent<LineRenderer>();
		Assert.Equal(5000, line.GetPosition(1).z);
		Play.Aim(ufo.transform.position);
		Assert.Equal(Vector3.Distance(ufo.transform.position, line.transform.position), line.GetPosition(1).z, 2);
	}
}
