/*
 * Shows a blinking "Nalagam..." label over a full-screen image while level Scena1 streams in. It
 * loads that level once the stream progress reaches 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class loading : MonoBehaviour
{

    public Texture2D tekstura;

    bool utrip;
    float procent;

    public GUIStyle load;

    /// <summary>
    /// Each run reads utrip when it starts. After 0.2 s it sets the label to red or yellow and
    /// flips utrip.
    /// </summary>
    IEnumerator spremeni()
    {
        if (utrip)
        {
            yield return new WaitForSeconds(0.2f);
            load.normal.textColor = Color.red;
            utrip = false;
        }
        else
        {
            yield return new WaitForSeconds(0.2f);
            load.normal.textColor = Color.yellow;
            utrip = true;
        }
    }

    void Start()
    {
        utrip = true;
        procent = 0;
    }

    void Update()
    {
        // Update starts a new coroutine every frame, so several can be waiting at the same time.
        StartCoroutine(spremeni());
        // Adds progress times 100 every frame, so this is a running sum, not a percentage.
        procent += Application.GetStreamProgressForLevel("Scena1") * 100;
        if (Application.GetStreamProgressForLevel("Scena1") == 1)
            Application.LoadLevel("Scena1");
    }

    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tekstura);
        GUI.Label(new Rect(0, Screen.height - 100, Screen.width, Screen.height), "Nalagam... ", load);
    }

    void Main()
    {
        this.load = GUIStyle.none;
        load.normal.textColor = Color.red;
        load.fontSize = 50;
    }
}
