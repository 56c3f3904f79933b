// The start: plays the Unity player's part for this game. It loads level 0, then reads one command a
// line from standard input (wait, click, tap, drag, tilt), runs the frames it asks for and prints
// what is on the screen after each, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main()
	{
		Start();
		Console.Write(Screen());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			Run(line);
			Console.Write(Screen());
		}
	}

	public static void Start()
	{
		Engine.Boot(Scenes.Menu, Scenes.Game);
		Frames(1);
	}

	public static void Run(string command)
	{
		string[] word = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		GameObject level = GameObject.Find("Terrain");
		try
		{
			switch (word[0])
			{
				case "wait": Wait(Number(word[1])); break;
				case "click": Click(command.Trim().Substring(5).Trim()); break;
				case "tap":
					Input.Press(new Vector2(Number(word[1]), Number(word[2])));
					Frames(1);
					Input.Lift();
					Frames(1);
					break;
				case "drag":
					Vector2 from = new Vector2(Number(word[1]), Number(word[2]));
					Input.Press(from);
					Frames(1);
					Input.Move(new Vector2(from.x + Number(word[3]), from.y + Number(word[4])));
					Frames(1);
					Wait(Number(word[5]));
					Input.Lift();
					Frames(1);
					break;
				case "tilt":
					Input.gyro.attitude = Quaternion.Euler(Number(word[1]), Number(word[2]), Number(word[3]));
					Frames(1);
					break;
				default: Console.WriteLine("unknown command: " + word[0]); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			Console.WriteLine("usage: wait S | click NAME | tap X Y | drag X Y DX DY S | tilt X Y Z");
		}
		// A level that has just been loaded shows itself after its first frame, as in Unity.
		if (GameObject.Find("Terrain") != level)
			Frames(1);
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	public static void Wait(float seconds) { Frames((int)Math.Round(seconds / Engine.FrameTime)); }

	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame();
	}

	/// <summary>OnMouseDown, then next frame OnMouseUp; on a UI Button, its onClick.</summary>
	static void Click(string name)
	{
		GameObject target = GameObject.Find(name);
		if (!target)
		{
			Console.WriteLine("nothing active is named " + name);
			return;
		}
		Button button = target.GetComponent<Button>();
		if (button != null)
		{
			button.onClick.Invoke();
			Frames(1);
			return;
		}
		target.SendMessage("OnMouseDown");
		Frames(1);
		if (target)
			target.SendMessage("OnMouseUp");
		Frames(1);
	}

	/// <summary>Texts, GUITextures with their screen rectangle and alpha, and what can be shot.</summary>
	public static string Screen()
	{
		StringBuilder s = new StringBuilder("-- level " + Application.loadedLevel + "\n");
		foreach (GameObject o in Engine.Objects())
		{
			if (!o.activeInHierarchy)
				continue;
			TextMesh mesh = o.GetComponent<TextMesh>();
			GUIText guiText = o.GetComponent<GUIText>();
			Text uiText = o.GetComponent<Text>();
			GUITexture texture = o.GetComponent<GUITexture>();
			Collider collider = o.GetComponent<Collider>();
			if (mesh != null && mesh.text.Length > 0)
				s.AppendLine(o.name + ": " + mesh.text);
			if (guiText != null)
				s.AppendLine(o.name + ": " + guiText.text);
			if (uiText != null)
				s.AppendLine((o.name == "Text" ? o.transform.parent.name : o.name) + ": " + uiText.text);
			if (texture != null)
			{
				Rect r = texture.pixelInset;
				s.AppendLine(string.Format(CultureInfo.InvariantCulture, "[{0}] x {1:F0} y {2:F0} w {3:F0} h {4:F0} alpha {5:F2}", o.name,
					o.transform.position.x * UnityEngine.Screen.width + r.x, o.transform.position.y * UnityEngine.Screen.height + r.y, r.width, r.height, texture.color.a));
			}
			if (collider != null && collider.enabled && o.layer == 0 && o.GetComponent<Camera>() == null && Camera.main != null)
			{
				Transform eye = Camera.main.transform;
				Vector3 d = eye.InverseTransformDirection(o.transform.position - eye.position);
				double across = Math.Atan2(d.x, d.z) * 180 / Math.PI, up = Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI;
				s.AppendLine(string.Format(CultureInfo.InvariantCulture, "target {0}: {1:F1} {2}, {3:F1} {4}, {5:F1} m", o.name,
					Math.Abs(across), across < 0 ? "left" : "right", Math.Abs(up), up < 0 ? "down" : "up", d.magnitude));
			}
		}
		return s.ToString();
	}
}
