/*
 * Swaps the SpriteRenderer's sprite through animArray on a timer as soon as the object starts,
 * once or looping; a second entry point plays a fixed stretch of the array backwards on another
 * object found by name.
 */
using UnityEngine;
using System.Collections;

public class BlinkAnimation : MonoBehaviour
{
    public Sprite[] animArray;
    public bool loop = false;
    public float time = 0.5f;
    // Use this for initialization
    void Start()
    {
        startCardAnimation();
    }

    void startCardAnimation() //starting card animation
    {
        StartCoroutine(waitforAnim());
    }

    IEnumerator waitforAnim()
    {
        for (int i = 0; i < animArray.Length; i++)
        {
            // Each step waits before it swaps, so the first sprite appears only after one
            // interval, e.g. 0.5 s.
            yield return new WaitForSeconds(time);
            gameObject.GetComponent<SpriteRenderer>().sprite = animArray[i];
        }
        if(loop)
        StartCoroutine (waitforAnim());
    }

    public void repeatAnimation(string name)
    {
        StartCoroutine(repeatAnimation2(name));
    }

    IEnumerator repeatAnimation2(string name)
    {
        // Walks indices 13 down to 0, so animArray must hold at least 14 sprites.
        for (int i = 13; i >= 0; i--)
        {
            yield return new WaitForSeconds(time);
            GameObject.Find(name).GetComponent<SpriteRenderer>().sprite = animArray[i];
        }
    }
}
