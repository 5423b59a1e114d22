/*
 * Drives a decoration screen where the player picks a table and a cap from scroll lists; each pick
 * plays a click sound and swaps the sprite on the matching scene object. The two flags record
 * whether each category still waits for a pick. Once both are picked, a success sound plays, the
 * "next" control slides in and both flags return to true, so the reveal can happen again. TableBtn
 * and CapBtn switch which list is visible and auto-scroll it, and next advances to the following
 * scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DecorationManager : MonoBehaviour
{
    public Sprite[] ArrCap;
    public Sprite[] ArrTable;
    /// <summary>
    /// True means that category still waits for a pick; both must be false at the same time to
    /// trigger the reveal.
    /// </summary>
    bool tableUnpicked = true, capUnpicked = true;

    // Use this for initialization
    void Start()
    {
    }

    void TableBtn()
    {
        GameObject.Find("s_btn").GetComponent<AudioSource>().Play();
        print("tableBtn");
        // Lists are shown and hidden by scale rather than by deactivation, so a hidden list stays
        // active and GameObject.Find can still locate it.
        GameObject.Find("bg_scroll").transform.localScale = new Vector2(1, 1);
        GameObject.Find("table_scroll").transform.localScale = new Vector2(1, 1);
        GameObject.Find("cap_scroll").transform.localScale = new Vector2(0, 0);
        StartCoroutine(AutoScroll(GameObject.Find("table_scroll").GetComponent<ScrollRect>(), 0f, 1f, 1.0f));
    }

    void CapBtn()
    {
        GameObject.Find("s_btn").GetComponent<AudioSource>().Play();
        print("tableBtn");
        GameObject.Find("bg_scroll").transform.localScale = new Vector2(1, 1);
        GameObject.Find("cap_scroll").transform.localScale = new Vector2(1, 1);
        GameObject.Find("table_scroll").transform.localScale = new Vector2(0, 0);
        StartCoroutine(AutoScroll(GameObject.Find("cap_scroll").GetComponent<ScrollRect>(), 0f, 1f, 1.0f));
    }

    /// <summary>
    /// After a 0.5 s pause, t rises by deltaTime/duration each frame; with duration 1 at 60 fps
    /// this takes about 60 frames, and the last step overshoots 1, which Mathf.Lerp clamps so the
    /// list lands exactly on endPosition.
    /// </summary>
    IEnumerator AutoScroll(ScrollRect scrollRect, float startPosition, float endPosition, float duration)
    {
        yield return new WaitForSeconds(0.5f);
        print("L");
        float t = 0f;
        while (t < 1)
        {
            t += Time.deltaTime / duration;
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(startPosition, endPosition, t);
            yield return null;
        }
    }

    public void ChangeTable()
    {
        GameObject.Find("s_btn").GetComponent<AudioSource>().Play();
        tableUnpicked = false;
        // The pressed button's own sprite name is the key, so each table button's image must share
        // its name with an ArrTable entry.
        string spriteName = EventSystem.current.currentSelectedGameObject.GetComponent<Image>().sprite.name;
        print(spriteName);
        // Checks a fixed eight entries, so ArrTable needs at least eight sprites; a name with no
        // match leaves the table unchanged.
        for (int i = 0; i < 8; i++)
        {
            if (ArrTable[i].name == spriteName)
                GameObject.Find("e_table").GetComponent<SpriteRenderer>().sprite = ArrTable[i];

        }
        if (tableUnpicked == false && capUnpicked == false)
        {
            tableUnpicked = true;
            capUnpicked = true;
            GameObject.Find("s_0").GetComponent<AudioSource>().Play();
            GameObject.Find("next").transform.DOLocalMoveX(4, .5f);
            GameObject.Find("tk").GetComponent<ParticleSystem>().Play();
        }
    }

    public void ChangeCap()
    {
        GameObject.Find("s_btn").GetComponent<AudioSource>().Play();
        capUnpicked = false;
        string capName = EventSystem.current.currentSelectedGameObject.GetComponent<Image>().sprite.name;
        print(capName);
        for (int i = 0; i < 8; i++)
        {
            // Cap buttons show icon sprites named after the cap plus "-icon", so the suffix is
            // added before comparing.
            if (ArrCap[i].name + "-icon" == capName)
            {
                GameObject.Find("e_cap").GetComponent<SpriteRenderer>().sprite = ArrCap[i];
            }
        }
        if (tableUnpicked == false && capUnpicked == false)
        {
            GameObject.Find("s_0").GetComponent<AudioSource>().Play();
            // Unlike ChangeTable, this moves "next" in world space to x 4.5 and plays no
            // particles.
            GameObject.Find("next").transform.DOMoveX(4.5f, .5f);
            tableUnpicked = true;
            capUnpicked = true;
        }
    }

    void next()
    {
        GameObject.Find("s_btn").GetComponent<AudioSource>().Play();
        Application.LoadLevel(Application.loadedLevel + 1);
        DMAD.Instance.ShowInterstitial("ads");
    }
}
