/*
 * Menu alien that rises from y -6 over 4 s and plays a half-second look animation 1.8 s after
 * starting, then again every 7.3 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuAlien : MonoBehaviour {

	Animator anim;

	void Start () {
		anim = transform.FindChild("alien").GetComponent<Animator> ();
		
		transform.position = new Vector3 (transform.position.x, -6f,transform.position.z);
		iTween.MoveTo(gameObject, iTween.Hash("y", 0f,"time",4, "oncomplete","Down","easetype",iTween.EaseType.linear));

		StartCoroutine (Look ());
	}
	
	IEnumerator Look() {
		yield return new WaitForSeconds(1.8f);
		anim.SetBool ("look", true);
		
		yield return new WaitForSeconds(0.5f);
		anim.SetBool ("look", false);

		yield return new WaitForSeconds(5f);

		// Each pass starts a new coroutine before it ends, so one cycle is 1.8 + 0.5 + 5 = 7.3 s.
		StartCoroutine (Look ());
	}


	void Update () {
	
	}
}
