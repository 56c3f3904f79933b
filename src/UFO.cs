/*
 * Handles a hit on a UFO. hitUFO plays the parent's sound, spawns a "10" score label facing the
 * camera, adds 10 points through StartGame and shakes the UFO.
 */
using UnityEngine;

public class UFO : MonoBehaviour
{
    public GameObject prefabScore;
    private float y;

    private void Start()
    {
        y = gameObject.transform.position.y;
    }

    private void Update()
    {
    }

    public void hitUFO()
    {
        transform.parent.GetComponent<AudioSource>().Play();
        // The label sits one bounds-height above the UFO's pivot, minus 0.5.
        GameObject score = (GameObject)Instantiate(prefabScore, new Vector3(transform.position.x, transform.position.y + transform.GetComponent<Renderer>().bounds.size.y - 0.5f, transform.position.z), transform.rotation);
        score.transform.eulerAngles -= new Vector3(270, 180, 0);
        // After LookAt, the extra 180-degree turn keeps the text from appearing mirrored.
        score.transform.LookAt(Camera.main.transform);
        score.transform.eulerAngles -= new Vector3(0, 180, 0);
        score.GetComponent<TextMesh>().text = 10.ToString();

        GameObject.Find("Terrain").GetComponent<StartGame>().addPoints(10, false);

        // Stopping first keeps a new punch from stacking on one still running.
        iTween.Stop(gameObject);
        iTween.PunchPosition(gameObject, iTween.Hash("x", 1f, "z", 1f, "time", 0.5f));
    }
}
