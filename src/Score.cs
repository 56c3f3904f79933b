/*
 * Score label: faces the main camera, then fades out while rising 3 units over one second, at
 * which point it is destroyed.
 */
using UnityEngine;

public class Score : MonoBehaviour{


	void Start () {
		Destroy (gameObject, 1.0f);
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 0, "time",  1.0f, "easetype", iTween.EaseType.linear));
		iTween.MoveBy (gameObject, iTween.Hash ("y", 3.0f, "time",  1.00f, "easetype", iTween.EaseType.linear));
		transform.LookAt(Camera.main.transform);

	}
	
	// Update is called once per frame
	void Update () {
	}
}
