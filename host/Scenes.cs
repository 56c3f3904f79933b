// The start's levels: level 0 (the menu) and level 1 (the game), built from the objects, names,
// children, components and fields that the game's scripts look up, with the prefabs that they
// instantiate. Art and sounds are blank placeholders. The level's Terrain comes first.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two levels that Engine.Boot loads. Any hierarchy handed to Engine.Prefab leaves the
/// level and appears only through Instantiate copies. Engine.Load holds off waking while a builder
/// runs, so every object and field set here exists before any script's Awake.
/// </summary>
public static class Scenes
{
	/// <summary>Layer of the 3D buttons, which the gun's ray mask leaves out.</summary>
	const int ButtonLayer = 5;

	/// <summary>
	/// Each entry becomes one child of the Languages dialog, in this order, and also names that
	/// entry's flag material; the list is split on single spaces, so a name can hold none.
	/// </summary>
	static readonly string[] languages = ("English Spanish French German Arabic Italian Portuguese Farsi Chinese Japanese Korean Vietnamese "
		+ "Turkish Hindi Thai Russian Swahili Romanian Malaysian Greek Indonesian Polish Dutch Belarusian Danish Hungarian Latvian "
		+ "Lithuanian Norwegian Slovak Slovenian Ukrainian Swedish Bulgarian Czech Croatian Finnish Estonian").Split(' ');

	public static void Menu()
	{
		// Terrain is made first: Host.Run notices a level change when the object found as Terrain
		// differs before and after a command.
		StartMenu menu = Obj("Terrain").AddComponent<StartMenu>();
		menu.normal = Font("normal");
		menu.hindi = Font("hindi");
		menu.thai = Font("thai");
		menu.other = Font("other");
		GameObject camera = Obj("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<GoogleMobileAdsDemoScript>();
		ConsentDialog();

		GameObject loadingScreen = Obj("loadingScreen");
		Gui("screen", loadingScreen).AddComponent<GUITexture>();
		Gui("loading", loadingScreen).AddComponent<GUIText>().text = "Loading...";

		GameObject sens = Obj("Sens", null, new Vector3(53.60563f, 10, 42.91893f));
		foreach (string side in new[] { "left", "right" })
		{
			GameObject arrowObject = Button(Obj(side, sens));
			arrowObject.AddComponent<Renderer>().material = Material("arrow");
			arrowObject.AddComponent<arrow>().clicked = Material("arrow clicked");
		}
		Text("Percent", sens);
		Text("Sensitivity", sens);

		GameObject dialog = Obj("Languages");
		foreach (string language in languages)
		{
			// Each language entry takes taps and carries a LanguageButton, a name text and a flag
			// renderer whose material is named from the language, for example "Farsi flag".
			GameObject item = Button(Obj(language, dialog));
			item.AddComponent<LanguageButton>();
			Text("name", item);
			Obj("flag", item).AddComponent<Renderer>().material = Material(language + " flag");
		}
		GameObject languageButton = Button(Obj("LanguageButton"));
		languageButton.AddComponent<LanguageB>();
		Obj("LanguagePlane", languageButton).AddComponent<Renderer>();

		Text("Score", null);
		foreach (string name in new[] { "Play", "Gyroscope", "Quit" })
		{
			GameObject button = Button(Text(name, null));
			button.AddComponent<MenuButton>().text = button.GetComponent<TextMesh>();
			button.GetComponent<TextMesh>().text = name;
		}
		// Without a score prefab the menu's UFO gets no UFO script, collider or renderer, so it
		// carries only lights and is never listed as a target.
		Ufo(null);
		GameObject alien = Obj("menualien", null, new Vector3(20, 0, 30));
		alien.AddComponent<MenuAlien>();
		Obj("alien", alien).AddComponent<Animator>();
		Obj("menuanimal", null, new Vector3(-20, -4, 30)).AddComponent<MenuAnimal>();
	}

	static void ConsentDialog()
	{
		// The dialog's buttons each get a child named Text, which Host.Screen prints under its
		// parent's name, as in "DialogButton2: Agree".
		GameObject consentObject = Ui("Consent", null);
		Consent consent = consentObject.AddComponent<Consent>();
		GameObject dialog = Ui("Dialog", consentObject);
		Ui("DialogText", dialog).AddComponent<Text>().text = "This game shows ads from our partners, who may use your device's identifier to choose them.";
		string[] labels = { "How our partners use data", "Agree" };
		for (int i = 1; i <= 2; i++)
		{
			// button is declared inside the loop body, so each listener captures its own Button;
			// clicking DialogButton1 passes that first button to ButtonPressed.
			GameObject buttonObject = Ui("DialogButton" + i, dialog);
			Button button = buttonObject.AddComponent<Button>();
			button.onClick.AddListener(() => consent.ButtonPressed(button));
			Ui("Text", buttonObject).AddComponent<Text>().text = labels[i - 1];
			if (i == 2)
				Ui("Image", buttonObject);
		}
	}

	public static void Game()
	{
		// The prefabs are built first, and Score, Star, RockBroken, Rock and Alien are taken out
		// of the level, so Terrain is still the first object left in it.
		GameObject score = Engine.Prefab(Obj("Score"));
		score.AddComponent<TextMesh>();
		score.AddComponent<Renderer>();
		score.AddComponent<Score>();
		GameObject star = Engine.Prefab(Obj("Star"));
		star.AddComponent<Renderer>();
		star.AddComponent<Star>();
		GameObject broken = Engine.Prefab(Obj("RockBroken"));
		broken.AddComponent<Renderer>();
		GameObject rock = Engine.Prefab(Obj("Rock"));
		// These references keep pointing at the prefabs in each rock copy, since Engine.Copy only
		// redirects references to objects inside the copied hierarchy.
		Rock2 rock2 = rock.AddComponent<Rock2>();
		rock2.destroyedVersion = broken;
		rock2.prefabScore = score;
		rock2.hitSound = Clip("rock hit");
		rock.AddComponent<SphereCollider>();
		rock.AddComponent<Rigidbody>().useGravity = false;
		rock.AddComponent<Renderer>();

		GameObject alienObject = Obj("Alien");
		Alien alien = alienObject.AddComponent<Alien>();
		alienObject.AddComponent<SphereCollider>().radius = 1.6f;
		alienObject.AddComponent<SphereCollider>().radius = 1.2f;
		alienObject.AddComponent<AudioSource>();
		Obj("alien", alienObject).AddComponent<Animator>();
		// The hand lies inside the alien's sphere colliders, as Alien.ThrowRock says.
		alien.rockSpawn = Obj("rockSpawn", alienObject, new Vector3(0.8f, 1.2f, 0.5f));
		alien.scoreSpawn = Obj("scoreSpawn", alienObject, new Vector3(0, 3.5f, 0)).transform;
		alien.prefabScore = score;
		alien.prefabRock = rock;
		alien.hitSound = Clip("alien hit");
		// Prefab is called only after the children exist, because it takes out just the children
		// present at that moment; a child added later would stay in the level.
		Engine.Prefab(alienObject);

		GameObject terrain = Obj("Terrain");
		StartGame game = terrain.AddComponent<StartGame>();
		game.normal = Font("normal");
		game.thai = Font("thai");
		game.hindi = Font("hindi");
		game.ticked = new Texture { name = "ticked" };
		game.unticked = new Texture { name = "unticked" };
		game.hitSounds = new[] { Clip("hit 1"), Clip("hit 2") };
		game.prefabAnimal = alienObject;
		terrain.AddComponent<AudioSource>();
		// Only there for Rock to ignore; the ground plays no part in the stand-in's physics.
		terrain.AddComponent<Collider>().enabled = false;

		// Main Camera is the first active object with a Camera in the level, so Camera.main finds
		// it and Host.Screen measures target directions from its position 1.5 up.
		GameObject camera = Obj("Main Camera", null, new Vector3(0, 1.5f, 0));
		camera.AddComponent<Camera>();
		camera.AddComponent<Gyro>();
		camera.AddComponent<JoystickCamera>();
		camera.AddComponent<MouseLook>();
		camera.AddComponent<CameraCollider>();
		// This collider does not make the camera a target, since Host.Screen skips objects that
		// have a Camera.
		camera.AddComponent<SphereCollider>();
		camera.AddComponent<GoogleMobileAdsDemoScript>();
		GameObject playerObject = Obj("Player", camera);
		Player player = playerObject.AddComponent<Player>();
		// A mask value of 1 sets only bit 0, so the player's ray sees layer 0 and leaves out the
		// buttons on layer 5, bit 32.
		player.mask.value = 1;
		player.prefabStar = star;
		player.shootSound = Clip("shot");
		playerObject.AddComponent<AudioSource>();
		foreach (string part in new[] { "beam", "beamray", "muzzle" })
			Obj(part, playerObject);
		Obj("laserlight", playerObject).AddComponent<Light>();
		GameObject laser = Obj("laser", playerObject);
		laser.AddComponent<LineRenderer>();
		laser.AddComponent<Laser>();
		Obj("BulletSpawn", playerObject, new Vector3(0, 0, 1));

		Obj("JoystickControl", Obj("GUI Camera")).AddComponent<CNJoystick>();
		GameObject shootbutton = Obj("shootbutton");
		Gui("button", shootbutton).AddComponent<GUITexture>();
		Gui("buttonback", shootbutton).AddComponent<GUITexture>();
		GameObject gui = Obj("gui");
		// These start with a zero pixelInset at the screen's centre, so Host.Screen lists each as
		// x 640 y 360 w 0 h 0 until a script sets its inset.
		foreach (string name in new[] { "pausebutton", "crosshair", "heart1", "heart2", "heart3", "heart4", "heart5" })
			Gui(name, gui).AddComponent<GUITexture>();
		Gui("points", gui).AddComponent<GUIText>().text = "0";
		Gui("hitscreen", null).AddComponent<GUITexture>().color = new Color(1, 0, 0, 0);

		GameObject endGame = Obj("endGame");
		Text("gameover", endGame);
		Text("youscored", endGame);
		GameButtons(endGame, "tryagain", "quit2");
		GameObject pauseGame = Obj("pauseGame");
		Text("paused", pauseGame);
		Obj("audioonTex", pauseGame).AddComponent<Renderer>();
		GameButtons(pauseGame, "resume", "audioon", "controls", "quit");

		// Sixteen points 22.5 degrees apart on a circle of radius 15, each facing the centre; for
		// i = 4 the angle is pi/2, giving (15, 0, 0) facing (-1, 0, 0).
		for (int i = 0; i < 16; i++)
		{
			double angle = i * Math.PI / 8;
			GameObject spawn = Obj("Spawn" + (i + 1), null, new Vector3(15 * (float)Math.Sin(angle), 0, 15 * (float)Math.Cos(angle)));
			spawn.transform.rotation = Quaternion.LookRotation(new Vector3(-(float)Math.Sin(angle), 0, -(float)Math.Cos(angle)), Vector3.up);
		}
		Ufo(score);
	}

	static void GameButtons(GameObject parent, params string[] names)
	{
		foreach (string name in names)
			Button(Text(name, parent)).AddComponent<GameButton>();
	}

	/// <summary>ufo > ufotransform > classicufo > ufolight1..13; shootable in the game.</summary>
	static void Ufo(GameObject score)
	{
		GameObject ufo = Obj("ufo", null, new Vector3(-20, 15, 37));
		GameObject spin = Obj("ufotransform", ufo);
		spin.AddComponent<AudioSource>();
		GameObject craft = Obj("classicufo", spin);
		if (score != null)
		{
			craft.AddComponent<UFO>().prefabScore = score;
			craft.AddComponent<SphereCollider>().radius = 2;
			craft.AddComponent<AudioSource>().volume = 0.5f;
			craft.AddComponent<Renderer>();
		}
		for (int i = 0; i < 13; i++)
		{
			double angle = i * 2 * Math.PI / 13;
			Obj("ufolight" + (i + 1), craft, new Vector3(2 * (float)Math.Sin(angle), 0, 2 * (float)Math.Cos(angle))).AddComponent<Light>();
		}
	}

	/// <summary>
	/// The position is set after parenting, so at is local to the parent; with no parent it is the
	/// world position, the origin by default.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, Vector3 at = default(Vector3))
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.localPosition = at;
		return g;
	}

	/// <summary>GUITextures and GUITexts sit at the screen's centre.</summary>
	static GameObject Gui(string name, GameObject parent)
	{
		// GUITexture.HitTest and Host.Screen read this position as a fraction of the screen, so
		// (0.5, 0.5) is pixel (640, 360).
		return Obj(name, parent, new Vector3(0.5f, 0.5f, 0));
	}

	static GameObject Ui(string name, GameObject parent)
	{
		GameObject g = new GameObject(name);
		g.AddComponent<RectTransform>();
		if (parent != null)
			g.transform.parent = parent.transform;
		return g;
	}

	static GameObject Text(string name, GameObject parent)
	{
		// The text starts empty, and Host.Screen skips a TextMesh whose text is empty, so it shows
		// only once a script fills it.
		GameObject g = Obj(name, parent);
		g.AddComponent<TextMesh>();
		g.AddComponent<Renderer>();
		return g;
	}

	/// <summary>Makes an object take taps, on the buttons' layer.</summary>
	static GameObject Button(GameObject g)
	{
		// Layer 5 keeps the object out of the player's ray mask and out of Host.Screen's target
		// list, which takes only layer 0.
		g.AddComponent<SphereCollider>();
		g.layer = ButtonLayer;
		return g;
	}

	static Font Font(string name) { return new Font { name = name, material = Material(name + " font") }; }
	static Material Material(string name) { return new Material { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}
