/*
 * Slides an exit dialog on screen when Escape is held and handles its three buttons. One button
 * quits. The other two slide the dialog back off screen, re-enable the menu buttons and show an
 * interstitial, and one of them first opens a store page.
 */
using UnityEngine;

public class ExitDialog : MonoBehaviour
{
    void Update()
    {
        // GetKey is true on every frame the key is held, so the tween is started again each frame
        // until the key is released.
        if (Input.GetKey(KeyCode.Escape))
        {
            iTween.MoveTo(GameObject.Find("ExitDialog"), iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        }
    }

    void NoBtn()
    {
        Application.Quit();
    }

    void YesBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fishtank");
        iTween.MoveTo(GameObject.Find("ExitDialog"), iTween.Hash("x", -10f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        GameObject.Find("play").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("more").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("policy").GetComponent<tk2dButton>().enabled = true;
        DMAD.Instance.ShowInterstitial("ads");
    }

    void XBtn()
    {
        iTween.MoveTo(GameObject.Find("ExitDialog"), iTween.Hash("x", -10f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        GameObject.Find("play").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("more").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("policy").GetComponent<tk2dButton>().enabled = true;
        DMAD.Instance.ShowInterstitial("ads");
    }
}
