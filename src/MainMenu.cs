/*
 * Starts menu music on one of two tracks, keeping bg1 alive across scene loads. Its buttons open
 * links or advance to the next scene.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(GameObject.Find("bg1"));
        // If bg1 is silent, it becomes the active track and bg2 stops; if bg1 is already playing,
        // bg2 starts and bg1 stops.
        if (GameObject.Find("bg1").GetComponent<AudioSource>().isPlaying == false)
        {
            GameObject.Find("bg1").GetComponent<AudioSource>().Play();
            GameObject.Find("bg2").GetComponent<AudioSource>().Stop();
        }
        else
        {
            GameObject.Find("bg2").GetComponent<AudioSource>().Play();
            GameObject.Find("bg1").GetComponent<AudioSource>().Stop();
        }
    }

    void Policy()
    {
        Application.OpenURL("http://studio.example/privacy-policy.html");
    }

    void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    void Next()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    void Update()
    {
    }
}
