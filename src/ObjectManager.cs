/*
 * Runs an aquarium decorating screen where fish and objects are bought with coins kept in
 * PlayerPrefs under "coins". Start shows the balance, auto-scrolls both pick lists and starts a
 * flip loop for each fish. Each pick button carries the item icon in child 0 and, in child 1, a
 * price tag whose scale marks the item as unbought. Buying deducts the price, shows the item and
 * hides the tag, so later clicks show it for free. The ok handler ends picking and presents the
 * finished tank, and the remaining handlers load scenes or open the store page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ObjectManager : MonoBehaviour
{
    public Sprite[] arrObj, arrFish;

    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 when the key has never been saved, so a new player starts at 0 coins.
        GameObject.Find("coinText").GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("coins") + "";
        StartCoroutine(AutoScroll(GameObject.Find("fish_scroll").GetComponent<ScrollRect>(), 0f, 1f, 1.0f));
        StartCoroutine(AutoScroll(GameObject.Find("object_scroll").GetComponent<ScrollRect>(), 0f, 1f, 1.0f));

        // Each fish gets its own period, so the fish turn at staggered times rather than all
        // together.
        StartCoroutine(flipFish("fish-1", 5));
        StartCoroutine(flipFish("fish-2", 4));
        StartCoroutine(flipFish("fish-3", 6));
        StartCoroutine(flipFish("fish-4", 8));
        StartCoroutine(flipFish("fish-5", 10));
        StartCoroutine(flipFish("fish-6", 12));
        StartCoroutine(flipFish("fish-7", 14));
        StartCoroutine(flipFish("fish-8", 16));
        StartCoroutine(flipFish("fish-9", 18));
        StartCoroutine(flipFish("fish-10", 20));
        StartCoroutine(flipFish("fish-11", 11));
        StartCoroutine(flipFish("fish-12", 12));
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
    }

    public void SelectFish()
    {
        GameObject.Find("s_btn").GetComponent<AudioSource>().Play();
        string fishName =
        EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Image>().sprite.name;

        // A price tag with a positive x scale means the fish is not yet bought; a zeroed tag means
        // it is owned.
        if (EventSystem.current.currentSelectedGameObject.transform.GetChild(1).transform.localScale.x > 0)
        {
            print(PlayerPrefs.GetInt("coins") + " >= " + EventSystem.current.currentSelectedGameObject.transform.GetChild(1).transform.GetChild(0).transform.GetComponent<Text>().text);
            // The tag text is parsed with int.Parse, so it must hold a plain integer or the click
            // throws; when coins fall short, nothing happens beyond the click sound.
            if (PlayerPrefs.GetInt("coins") >= int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetChild(1).transform.GetChild(0).transform.GetComponent<Text>().text))
            {
                print(fishName);
                GameObject.Find(fishName).transform.DOScale(new Vector2(.7f, .7f), .5f);
                GameObject.Find(fishName).transform.DOShakeScale(0.2f, 1, 1, 90);
                // Example: 50 coins and a price of 30 leave 20, which is saved and shown at once.
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetChild(1).transform.GetChild(0).transform.GetComponent<Text>().text));
                GameObject.Find("coinText").GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("coins") + "";
                // Zeroing the tag sends later clicks to the free branch, so each fish is paid for
                // only once.
                EventSystem.current.currentSelectedGameObject.transform.GetChild(1).localScale = new Vector2(0, 0);
            }
        }
        else
        {
            // The fish is already owned, so it is shown again at no cost.
            GameObject.Find(fishName).transform.DOScale(new Vector2(.7f, .7f), .5f);
            GameObject.Find(fishName).transform.DOShakeScale(0.2f, 1, 1, 90);
        }
    }

    public void SelectObject()
    {
        string objName =
        EventSystem.current.currentSelectedGameObject.transform.GetChild(0).GetComponent<Image>().sprite.name;

        if (EventSystem.current.currentSelectedGameObject.transform.GetChild(1).transform.localScale.x > 0)
        {
            print(PlayerPrefs.GetInt("coins") + " >= " + EventSystem.current.currentSelectedGameObject.transform.GetChild(1).transform.GetChild(0).transform.GetComponent<Text>().text);
            if (PlayerPrefs.GetInt("coins") >= int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetChild(1).transform.GetChild(0).transform.GetComponent<Text>().text))
            {
                // Maps an icon name of the form "X-icon" to the scene object "X"; if no entry
                // matches, the name is used unchanged.
                for (int i = 0; i < arrObj.Length; i++)
                {
                    if (objName == arrObj[i].name + "-icon")
                    {
                        objName = arrObj[i].name;
                    }
                }
                print(objName);
                // Objects show at full scale, while fish use 0.7.
                GameObject.Find(objName).transform.DOScale(new Vector2(1, 1), .5f);
                GameObject.Find(objName).transform.DOShakeScale(0.2f, 1, 1, 90);
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - int.Parse(EventSystem.current.currentSelectedGameObject.transform.GetChild(1).transform.GetChild(0).transform.GetComponent<Text>().text));
                GameObject.Find("coinText").GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetInt("coins") + "";
                EventSystem.current.currentSelectedGameObject.transform.GetChild(1).localScale = new Vector2(0, 0);
            }
            else
            {
                // With too few coins, the popup slides in briefly instead.
                StartCoroutine(waitforPOPUP());
            }
        }
        else
        {
            for (int i = 0; i < arrObj.Length; i++)
            {
                if (objName == arrObj[i].name + "-icon")
                {
                    objName = arrObj[i].name;
                }
            }
            print(objName);
            GameObject.Find(objName).transform.DOScale(new Vector2(1, 1), .5f);
            GameObject.Find(objName).transform.DOShakeScale(0.2f, 1, 1, 90);
        }
    }

    /// <summary>
    /// Waits 0.5 s, then lerps verticalNormalizedPosition from start to end over duration seconds;
    /// Lerp clamps the final overshoot of t, so the list ends exactly at endPosition.
    /// </summary>
    IEnumerator AutoScroll(ScrollRect scrollRect, float startPosition, float endPosition, float duration)
    {
        yield return new WaitForSeconds(0.5f);
        print("L");
        float t = 0f;
        while (t < 1)
        {
            t += Time.deltaTime / duration;
            scrollRect.verticalNormalizedPosition = Mathf.Lerp(startPosition, endPosition, t);
            yield return null;
        }
    }

    /// <summary>
    /// Flips the fish after waitTime and flips it back after another waitTime, then starts a fresh
    /// copy of itself. For example, fish-1 with 5 turns every 5 s on a 10 s cycle and keeps looping
    /// while this component runs.
    /// </summary>
    IEnumerator flipFish(string fishName, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GameObject.Find(fishName).transform.GetComponent<SpriteRenderer>().flipX = true;
        yield return new WaitForSeconds(waitTime);
        GameObject.Find(fishName).transform.GetComponent<SpriteRenderer>().flipX = false;
        StartCoroutine(flipFish(fishName, waitTime));
    }

    IEnumerator waitforPOPUP()
    {
        // The popup slides in over 0.5 s and starts sliding out 2 s after the call, so it rests in
        // view for about 1.5 s.
        GameObject.Find("POPUP").transform.DOMoveX(0, .5f).SetEase(Ease.OutBounce);
        yield return new WaitForSeconds(2f);
        GameObject.Find("POPUP").transform.DOMoveX(10, .5f).SetEase(Ease.InBounce);
    }

    void rate()
    {
        // Builds the store link from the app's own identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    void home()
    {
        // Scene numbers are build indices: 0 here, 1 for menu and 5 for getcoins.
        Application.LoadLevel(0);
        DMAD.Instance.ShowInterstitial("ads");
    }

    void menu()
    {
        Application.LoadLevel(1);
        DMAD.Instance.ShowInterstitial("ads");
    }

    void reset()
    {
        // Hides the first 12 children of both layers, so each layer needs at least 12; coins and
        // price tags are left as they are.
        for (int i = 0; i < 12; i++)
        {
            GameObject.Find("fishLayer").transform.GetChild(i).localScale = new Vector2(0, 0);
            GameObject.Find("objLayer").transform.GetChild(i).localScale = new Vector2(0, 0);
        }
    }

    void getcoins()
    {
        Application.LoadLevel(5);
        DMAD.Instance.ShowInterstitial("ads");
    }

    void ok()
    {
        // Delays of 0.3, 0.5 and 0.7 s bring home, menu and rate in one after another, while reset
        // and ok leave after 0.1 s.
        GameObject.Find("home").transform.DOLocalMoveY(-1.1f, 0.5f).SetDelay(0.3f);
        GameObject.Find("menu").transform.DOLocalMoveY(-1.1f, 0.5f).SetDelay(0.5f);
        GameObject.Find("rate").transform.DOLocalMoveY(-1.1f, 0.5f).SetDelay(0.7f);
        GameObject.Find("reset").transform.DOMoveY(-5.1f, 0.5f).SetDelay(0.1f);
        GameObject.Find("ok").transform.DOMoveY(-5.1f, 0.5f).SetDelay(0.1f);
        // The pick panels are hidden and the tank is scaled and moved into its final framing;
        // particles and a sound then mark the finish.
        GameObject.Find("bg_fish").transform.localScale = new Vector2(0, 0);
        GameObject.Find("bg_object").transform.localScale = new Vector2(0, 0);
        GameObject.Find("table").transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        GameObject.Find("eq_back").transform.DOScale(new Vector2(.752f, .752f), .5f).SetEase(Ease.Linear);
        GameObject.Find("eq_back").transform.DOMove(new Vector2(-.22f, .25f), .5f).SetEase(Ease.Linear);
        GameObject.Find("tk").transform.GetComponent<ParticleSystem>().Play();
        GameObject.Find("s_particle").GetComponent<AudioSource>().Play();
    }
}
