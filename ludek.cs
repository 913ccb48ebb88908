/*
 * Chooses the skier's animation from the device's sideways tilt and clamps the x component of its
 * rotation quaternion. It draws that quaternion's x, y and z as on-screen text.
 */
using UnityEngine;

[System.Serializable]
public class ludek : MonoBehaviour
{

    public Rigidbody rigid;
    public GUIStyle test;

    void Update()
    {
        // A tilt strictly between -0.15 and 0.15 plays Smuca. For example, x=0.05 plays Smuca and
        // x=0.2 plays Desno.
        if (Input.acceleration.x > -0.15f)
            if (Input.acceleration.x < 0.15f)
                animation.CrossFade("Smuca");

        if (Input.acceleration.x < -0.15f)
            animation.CrossFade("Levo");

        if (Input.acceleration.x > 0.15f)
            animation.CrossFade("Desno");


        // Writes the raw quaternion component directly, not an Euler angle. For example, x=-0.4
        // becomes -0.55 and x=-0.75 becomes -0.65.
        if (transform.rotation.x < -0.7f)
        {
            Quaternion t=transform.rotation;
            t.x=-0.65f;
            transform.rotation = t;
        }

        if (transform.rotation.x > -0.5f)
        {
            Quaternion t=transform.rotation;
            t.x=-0.55f;
            transform.rotation = t;
        }
    }


    void OnGUI()
    {
        GUI.Label(new Rect(0, 200, Screen.width, Screen.height), "X: " + transform.rotation.x, test);
        GUI.Label(new Rect(0, 250, Screen.width, Screen.height), "Y: " + transform.rotation.y, test);
        GUI.Label(new Rect(0, 300, Screen.width, Screen.height), "Z: " + transform.rotation.z, test);
    }

    void Main()
    {
        this.test = GUIStyle.none;
        test.normal.textColor = Color.blue;
        test.fontSize = 50;
    }
}
