/*
 * Turns the camera every frame by the last joystick offset. A held stick keeps it turning until
 * the finger lifts and StoppedMoving zeroes the offset.
 */
using UnityEngine;
using ArabicSupport;

public class JoystickCamera : MonoBehaviour {

	private CNJoystick joystick;
	private float joystickX;
	private float joystickY;

	private float sensitivityX=5;
	private float sensitivityY=5;

	public float maxY = 60;
	public float maxX = 60;

	void Start () {

		// Sensitivity is stored in tenths: 50 gives 5. A missing key reads as 0, so the camera
		// does not turn.
		float sensi = PlayerPrefs.GetInt ("Sensitivity") * 0.1f;

		sensitivityX = sensi;
		sensitivityY = sensi;
	
		joystick = GameObject.Find ("JoystickControl").GetComponent<CNJoystick> ();
		joystick.JoystickMovedEvent += AnimateMovement;
		joystick.FingerLiftedEvent += StoppedMoving;	
	}

	void Update () {

		float x=joystickX*sensitivityX;
		// Negated because a positive x euler angle pitches down in Unity.
		float y=joystickY*-sensitivityY;

		transform.eulerAngles +=new Vector3(y,x,0);
	}

	void AnimateMovement (Vector3 relativeMovement) {
		joystickX=relativeMovement.x;
		joystickY=relativeMovement.y;
	}

	void StoppedMoving(){
		joystickX = 0;
		joystickY = 0;
	}
}
