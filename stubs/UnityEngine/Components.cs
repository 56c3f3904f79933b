// Stand-in for the Unity engine's components and assets (UnityEngine, UnityEngine.UI) that the game
// sets or reads. They hold values only: nothing is drawn and no sound is played.
using System;

namespace UnityEngine
{
	public class Texture : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Font : Object
	{
		public Material material;
	}

	public class Renderer : Component
	{
		Material[] shared = { new Material() };
		bool own;

		public Material material { get { return Own()[0]; } set { Own()[0] = value; } }

		/// <summary>A copy of the array; as in Unity, a renderer gets its own copies of its materials.</summary>
		public Material[] materials
		{
			get { return (Material[])Own().Clone(); }
			set { shared = (Material[])value.Clone(); own = true; }
		}

		public Bounds bounds { get { return new Bounds { size = transform.lossyScale }; } }

		Material[] Own()
		{
			if (!own)
				shared = Array.ConvertAll(shared, m => m == null ? null : (Material)m.ShallowCopy());
			own = true;
			return shared;
		}

		internal override void Copied() { own = false; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
	}

	public class GUIText : Component
	{
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
		public Color color = Color.white;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Color color = Color.white;

		/// <summary>Inside pixelInset, placed at the object's position read as a fraction of the screen.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= x && screenPosition.x <= x + pixelInset.width && screenPosition.y >= y && screenPosition.y <= y + pixelInset.height;
		}
	}

	public class Light : Component
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class AudioListener : Component
	{
		public static bool pause;
		public static float volume = 1;
	}

	public class LineRenderer : Component
	{
		readonly Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	/// <summary>Animations are not played; the states the game sets are not kept.</summary>
	public class Animator : Component
	{
		public void SetBool(string name, bool value) { }
	}

	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject o in Engine.objects)
					if (o.activeInHierarchy && o.GetComponent<Camera>() != null)
						return o.GetComponent<Camera>();
				return null;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public int fontSize;
	}

	public class Button : Component
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			Action listeners;
			public void AddListener(Action call) { listeners += call; }
			public void Invoke() { if (listeners != null) listeners(); }
		}
	}
}
