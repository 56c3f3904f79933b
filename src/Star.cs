using UnityEngine;

/// <summary>
/// A hit flash that grows at 5 per second. It reaches full size at 0.2 s and is destroyed at 0.6 s.
/// </summary>
public class Star : MonoBehaviour {

	private float scale;

	// Use this for initialization
	void Start () {
		gameObject.transform.localScale = new Vector3 (0, 0, 0);

	}
	
	// Update is called once per frame
	void Update () {

		// Between a scale of 1 and 3 the star stays at full size, which acts as a hold time before
		// removal.
		scale += Time.deltaTime * 5;
		if (scale < 1.0f) {
			gameObject.transform.localScale = new Vector3(scale,scale,scale);
		} else if (scale > 3.0f) {
			Destroy(gameObject);
		}

	}
}
