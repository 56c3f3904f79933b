using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the program as a player would: the host's start, its commands and its frames.</summary>
static class Play
{
	/// <summary>A first start with empty PlayerPrefs on a device set to the language; consent is given unless asked not to be.</summary>
	public static void Fresh(bool consent = true, string systemLanguage = "en-US")
	{
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(systemLanguage);
		PlayerPrefs.DeleteAll();
		Host.Start();
		if (consent)
			Host.Run("click DialogButton2");
	}

	/// <summary>From a fresh start into a game, in gyroscope mode unless asked for the joystick.</summary>
	public static void IntoGame(bool joystick = false)
	{
		Fresh();
		if (joystick)
			Host.Run("click Gyroscope");
		Host.Run("click Play");
		Host.Wait(0.1f);
	}

	/// <summary>Any object of the level by name, active or not.</summary>
	public static GameObject Obj(string name) { return Engine.Objects().Find(o => o.name == name); }

	public static string Text(string name) { return Obj(name).GetComponent<TextMesh>().text; }

	public static GameObject WaitFor(string name, float seconds = 16)
	{
		for (int i = 0; i < seconds * 60 && !GameObject.Find(name); i++)
			Engine.Frame();
		Assert.True(GameObject.Find(name), name + " never appeared");
		return GameObject.Find(name);
	}

	/// <summary>Tilts the phone so that the crosshair points at a place (gyroscope mode).</summary>
	public static void Aim(Vector3 at)
	{
		Transform eye = GameObject.Find("Main Camera").transform;
		Quaternion look = Quaternion.LookRotation(at - eye.position, Vector3.up);
		Vector3 e = (Quaternion.Inverse(eye.parent.rotation) * look * Quaternion.Inverse(new Quaternion(0, 0, 1, 0))).eulerAngles;
		Host.Run(string.Format(CultureInfo.InvariantCulture, "tilt {0} {1} {2}", e.x, e.y, e.z));
	}

	/// <summary>Taps the middle of a GUITexture.</summary>
	public static void Tap(string name)
	{
		GUITexture t = GameObject.Find(name).GetComponent<GUITexture>();
		Vector3 at = t.transform.position;
		Host.Run(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", at.x * 1280 + t.pixelInset.x + t.pixelInset.width / 2, at.y * 720 + t.pixelInset.y + t.pixelInset.height / 2));
	}

	/// <summary>The UFO light that is red now.</summary>
	public static string RedLight()
	{
		for (int i = 1; i <= 13; i++)
			if (GameObject.Find("ufolight" + i).GetComponent<Light>().color.Equals(Color.red))
				return "ufolight" + i;
		return "none";
	}

	public static StartGame Terrain() { return GameObject.Find("Terrain").GetComponent<StartGame>(); }

	public static T Field<T>(object of, string name)
	{
		return (T)of.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(of);
	}

	/// <summary>What the program prints while the action runs.</summary>
	public static string Printed(Action action)
	{
		TextWriter before = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { action(); }
		finally { Console.SetOut(before); }
		return printed.ToString();
	}
}
