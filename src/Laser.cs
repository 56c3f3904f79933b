/*
 * Extends the line's end to the object a forward ray hits, or 5000 units ahead when nothing is
 * hit.
 */
using UnityEngine;

public class Laser : MonoBehaviour {

	LineRenderer lr;

	void Start () {
		lr = GetComponent<LineRenderer>();
	}

	void Update () {
	
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit)) { 
			if (hit.collider)
			{
				// The end point goes to the hit object's pivot, not the hit point, turned into
				// this transform's axes.
				Vector3 pos = transform.InverseTransformDirection(hit.collider.transform.position-transform.position);
				lr.SetPosition(1, pos);
			}
		}
		else{

			lr.SetPosition(1, new Vector3(0f,0f,5000f));
		}
	}

}
