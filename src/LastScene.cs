/*
 * Flags a rating request on GameManager, then shows the rating callout three seconds after the
 * scene starts; Escape returns to the previous scene.
 */
using UnityEngine;
using System.Collections;

public class LastScene : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GameManager.Instance.b_isRateCall = true;
        // Started by name, so it can also be stopped by name.
        StartCoroutine("RateUsCall");
    }

    IEnumerator RateUsCall()
    {
        yield return new WaitForSeconds(3f);
        GameObject.FindObjectOfType<RateUSDailouge>().ShowCallOut();
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
    }
}
