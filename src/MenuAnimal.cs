/*
 * Menu animal that rises to y 0 over 6 s and glances left, right and back every 7 s.
 */
using UnityEngine;

public class MenuAnimal : MonoBehaviour {

	/// <summary>
	/// Starting at 5 makes the first glance come about 2 s after start, not 7.
	/// </summary>
	private float counter=5;

	void Start () {
		iTween.MoveTo(gameObject, iTween.Hash("y", 0f,"time",6f, "easetype",iTween.EaseType.linear));
	}

	private void moveEyes() {
		
		// The turns add up to -15 + 30 - 15 = 0, so the animal ends facing the way it started.
		iTween.RotateAdd(gameObject, iTween.Hash("y", -15,"time",0.5f,"delay",2.3f, "easetype",iTween.EaseType.linear));
		iTween.RotateAdd(gameObject, iTween.Hash("y", 30,"time",1f,"delay",3f, "easetype",iTween.EaseType.linear));
		iTween.RotateAdd(gameObject, iTween.Hash("y", -15,"time",0.6f,"delay",4.2f, "easetype",iTween.EaseType.linear));
	}

	void Update() {
		counter+=Time.deltaTime;
		if (counter >7) {
			counter=0;
			moveEyes ();
		}
	}
}
