/*
 * Pressing the object named left or right changes the saved Sensitivity by 5 and refreshes the
 * percent label. The button shows the clicked material until release.
 */
using UnityEngine;

public class arrow : MonoBehaviour
{
    public Material clicked;
    private Material normal;
    // Use this for initialization
    void Start()
    {
        // The starting material is kept so OnMouseUp can restore it.
        normal = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseUp()
    {
        GetComponent<Renderer>().material = normal;
    }

    void OnMouseDown()
    {
        int sensitivity = PlayerPrefs.GetInt("Sensitivity");

        // The value stays within 5–100, so 50 becomes 45 on left. At a limit, the press returns
        // early and neither the value nor the material changes.
        if (name.Equals("left"))
        {
            if (sensitivity == 5)
                return;
            else
                sensitivity -= 5;
        }
        else if (name.Equals("right"))
        {
            if (sensitivity == 100)
                return;
            else
                sensitivity += 5;
        }

        // Any other object name saves the value unchanged.
        PlayerPrefs.SetInt("Sensitivity", sensitivity);
        GameObject.Find("Percent").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("Sensitivity") + " %";

        GetComponent<Renderer>().material = clicked;
    }
}
