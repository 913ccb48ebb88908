/*
 * Keeps its AudioSource alive across scene loads. Each frame it copies the menu's static mute and
 * sound-on flags onto that AudioSource.
 */
using UnityEngine;

[System.Serializable]
public class muzika : MonoBehaviour
{

    public testMenu target;

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    void Update()
    {
        if (testMenu.Music)
        { audio.mute = true; }
        if (testMenu.Music == false)
            audio.mute = false;

        if (testMenu.on_off)
        {
            audio.enabled = true;
        }
        if (testMenu.on_off == false)
        {
            audio.enabled = false;
        }

    }

    void Main()
    {
    }

}
