// Replacement for the CNJoystick on-screen joystick (outside code, not served by any registry): a
// touch that begins in the left half of the screen grabs it, and its offset from where it began is
// reported each frame until the finger lifts.
using System;
using UnityEngine;

public class CNJoystick : MonoBehaviour
{
	public event Action<Vector3> JoystickMovedEvent;
	public event Action FingerLiftedEvent;

	bool held;
	Vector2 origin;

	void Update()
	{
		foreach (Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Began && t.position.x < Screen.width / 2)
			{
				held = true;
				origin = t.position;
			}
			if (!held)
				continue;
			if (t.phase == TouchPhase.Ended)
			{
				held = false;
				if (FingerLiftedEvent != null)
					FingerLiftedEvent();
				continue;
			}
			Vector3 offset = (t.position - origin) / (Screen.height * 0.1f);
			if (offset.magnitude > 1)
				offset = offset.normalized;
			if (JoystickMovedEvent != null)
				JoystickMovedEvent(offset);
		}
	}
}
