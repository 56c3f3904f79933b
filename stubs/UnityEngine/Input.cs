// Stand-in for Unity's input (UnityEngine): one finger, which also moves and presses the mouse as on
// a phone, and a gyroscope; the host feeds them between frames.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		static Touch? finger;
		static Vector3 mouse, mouseBefore;

		public static bool isGyroAvailable { get { return true; } }
		public static Gyroscope gyro { get; private set; }
		public static Touch[] touches { get { return finger == null ? new Touch[0] : new[] { finger.Value }; } }
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && finger != null && finger.Value.phase != TouchPhase.Ended; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && finger != null && finger.Value.phase == TouchPhase.Began; }

		/// <summary>The mouse's movement this frame, at Unity's default sensitivity of 0.1 per pixel.</summary>
		public static float GetAxis(string axis)
		{
			Vector3 d = mouse - mouseBefore;
			return axis == "Mouse X" ? d.x * 0.1f : axis == "Mouse Y" ? d.y * 0.1f : 0;
		}

		public static void Press(Vector2 position) { Put(TouchPhase.Began, position); }
		public static void Move(Vector2 position) { Put(TouchPhase.Moved, position); }
		public static void Lift() { Put(TouchPhase.Ended, mouse); }

		static void Put(TouchPhase phase, Vector2 position)
		{
			finger = new Touch { phase = phase, position = position };
			mouse = position;
		}

		internal static void EndFrame()
		{
			mouseBefore = mouse;
			if (finger != null)
				finger = finger.Value.phase == TouchPhase.Ended ? (Touch?)null : new Touch { phase = TouchPhase.Stationary, position = finger.Value.position };
		}

		internal static void Reset()
		{
			finger = null;
			mouse = mouseBefore = Vector3.zero;
			gyro = new Gyroscope();
		}
	}
}
