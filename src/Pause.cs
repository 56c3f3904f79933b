/*
 * Its Start, Update and mouse-down handlers have empty bodies, so it adds no behaviour.
 */
using UnityEngine;
using ArabicSupport;

public class Pause : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
	
	void OnMouseDown() {

	}
	
}
