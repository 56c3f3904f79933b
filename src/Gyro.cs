/*
 * Drives the camera from the device gyroscope. Start puts a new parent between the camera and its
 * old parent and turns that parent to suit the screen orientation. Update then sets the camera's
 * local rotation to the gyro attitude times a 180 degree turn about z.
 */
using UnityEngine;
using ArabicSupport;

public class Gyro : MonoBehaviour {
	
	private bool gyroBool;
	private Gyroscope gyro;
	
	private Quaternion rotFix;

	void Start ()
	{	
		Transform oldParent = transform.parent;
		GameObject camParent = new GameObject ("camParent");
		camParent.transform.position = transform.position;
		transform.parent = camParent.transform;
		camParent.transform.parent = oldParent;
		
		// Without a gyroscope Update never rotates the camera.
		gyroBool = Input.isGyroAvailable;

		if (gyroBool) {
			gyro=Input.gyro;
			gyro.enabled=true;
			
			if(Screen.orientation == ScreenOrientation.LandscapeLeft)
			{
				camParent.transform.eulerAngles= new Vector3(90,90,0);
			}
			else if(Screen.orientation == ScreenOrientation.Portrait)
			{
				camParent.transform.eulerAngles= new Vector3(90,180,0);
			}
			rotFix=new Quaternion(0,0,1,0);
		}
		else {
			Debug.Log("NO GYRO");
		}
	}

	void Update() {
		if (gyroBool) {
			transform.localRotation = gyro.attitude * rotFix;
		}
	}
}
