/*
 * Drives a two-stage cleaning scene with DOTween: the bucket b_water pours water, then the stick
 * works on the dirt, each through a chain of tween callbacks. CleaningTwoPrep and
 * CleaningTwoPrepDirt start the chains; each tween's OnComplete calls the next step, and the last
 * step runs a coroutine that tips the tool, rights it and adds a Drag component. waterCounter and
 * dirtCounter are read but not changed here; they decide how far the water or dirt has gone, and
 * at 3 the current tool slides away and the next one slides in. Objects are found by name with
 * GameObject.Find, so each must exist and be active when its step runs.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CleaningTwo : MonoBehaviour {

    /// <summary>
    /// Pass number for the bucket, checked against 1, 2 and 3 in onCompleteNetPrep; any other value
    /// still plays the pour but leaves the water level unchanged.
    /// </summary>
    public int waterCounter;
	// Use this for initialization
	void Start () {

	}

    void next() {

     Application.LoadLevel (Application.loadedLevel+1);
     DMAD.Instance.ShowInterstitial ("ads");
    }
	// Update is called once per frame
	void Update () {
	// GetKeyDown is true only on the frame the key goes down, so a held key steps back one scene.
	if (Input.GetKeyDown (KeyCode.Escape))
	 Application.LoadLevel (Application.loadedLevel-1);
	}
    
    /// <summary>
    /// Starts the bucket chain: tilts b_water 90 degrees on top of its current world rotation and
    /// moves it to (2.82, -0.21) in 0.5 s, then hands off to onCompleteNetPrep.
    /// </summary>
    public void CleaningTwoPrep() {

        GameObject.Find("b_water").transform.DORotate(new Vector3(0, 0, 90 ), 0.5f, RotateMode.WorldAxisAdd).SetEase(Ease.Linear);
        // A higher sortingOrder draws the bucket over lower-ordered sprites in its sorting layer
        // while it travels.
        GameObject.Find("b_water").GetComponent<SpriteRenderer>().sortingOrder = 19;
            GameObject.Find("b_water").transform.DOMove(new Vector2(2.82f, -0.21f), 0.5f).SetEase(Ease.Linear).OnComplete(onCompleteNetPrep);
        }

    public void onCompleteNetPrep ()
    {
        GameObject.Find("b_water").transform.DOMove(new Vector2(0f, -0.21f), 0.55f).SetEase(Ease.Linear);
        if (waterCounter == 1)
        {
                print("aya");
            GameObject.Find("water").transform.DOScaleY(0.4f, 0.5f);
        }
        if (waterCounter == 2)
        {
            GameObject.Find("water").transform.DOScaleY(0.2f, 0.5f);

        }
        if (waterCounter == 3)
        {
            GameObject.Find("water").transform.DOScaleY(0.01f, 0.5f);
            // Delays count from this call. The return rotation ends at 1.5 s, and the coroutine
            // waits 1 + 3 s, so the bucket is upright again by about 6 s, just as this slide-off
            // begins.
            GameObject.Find("b_water").transform.DOLocalMoveX(-8f,1).SetDelay(6f);
            GameObject.Find("b_out_water").transform.DOLocalMoveX(-8f, 1).SetDelay(6f);
             GameObject.Find("stick").transform.DOMoveX(0, 1).SetDelay(6f);
             GameObject.Find("b_out_dirt").transform.DOMoveX(-3.53f, 1).SetDelay(6f);
            GameObject.Find("tk").GetComponent<ParticleSystem>().Play();
            GameObject.Find("s_particle").GetComponent<AudioSource>().Play();
        }
        // The 1 s delay lets the 0.55 s move above finish before the bucket heads back.
        GameObject.Find("b_water").transform.DOMove(new Vector2(-1.2f, 2.08f), 0.5f).SetDelay(1f);
        GameObject.Find("b_water").transform.DORotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(onCompleteNetPrep1).SetDelay(1f);
    }
    public void onCompleteNetPrep1 ()
    { 
        GameObject.Find("b_water").GetComponent<SpriteRenderer>().sortingOrder = 1000;
        GameObject.Find("b_water").transform.DOMove(new Vector2(-2.32f, 0.5f), 0.5f).SetEase(Ease.Linear);
        StartCoroutine(flip_the_bucket());
    }
   

    IEnumerator flip_the_bucket() {
        yield return new WaitForSeconds(1);
        GameObject.Find("b_water").transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        GameObject.Find("s_dirt").GetComponent<AudioSource>().Play();
        GameObject.Find("b_water").transform.DORotate(new Vector3(0, 0, 90), 0.5f, RotateMode.WorldAxisAdd).SetEase(Ease.Linear);
        yield return new WaitForSeconds(3);
        GameObject.Find("b_water").transform.DORotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast).SetEase(Ease.Linear);
        // Drag is added only at the end of the chain, after the bucket is upright again.
        GameObject.Find("b_water").AddComponent<Drag>();
    }
    public int dirtCounter;
    /// <summary>
    /// Sprites for d_1 by pass: indexes 0, 1 and 2 are used for dirtCounter 1, 2 and 3, so at least
    /// three entries are needed.
    /// </summary>
    public Sprite[] arrSp;
    /// <summary>
    /// Runs the same chain as CleaningTwoPrep for the stick, tilting it 30 degrees and moving it to
    /// (2.82, 0.4) before onCompleteNetPrepDirt.
    /// </summary>
    public void CleaningTwoPrepDirt()
    {

        GameObject.Find("stick").transform.DORotate(new Vector3(0, 0, 30), 0.5f, RotateMode.WorldAxisAdd).SetEase(Ease.Linear);
        GameObject.Find("stick").GetComponent<SpriteRenderer>().sortingOrder = 19;
        GameObject.Find("stick").transform.DOMove(new Vector2(2.82f, 0.4f), 0.5f).SetEase(Ease.Linear).OnComplete(onCompleteNetPrepDirt);
    }

    public void onCompleteNetPrepDirt()
    {
        GameObject.Find("stick").transform.DOMove(new Vector2(0f, 0.4f), 0.55f).SetEase(Ease.Linear);
        if (dirtCounter == 1)
        {
            print("aya");
            GameObject.Find("d_1").transform.GetComponent<SpriteRenderer>().sprite = arrSp[0];
                GameObject.Find("stick").transform.GetChild(1).transform.DOScale(new Vector2(1, 1), 1.5f);
        }
        if (dirtCounter == 2)
        {
            GameObject.Find("stick").transform.GetChild(1).transform.DOScale(new Vector2(1, 1), 1.5f);
            GameObject.Find("d_1").transform.GetComponent<SpriteRenderer>().sprite=arrSp[1];

        }
        if (dirtCounter == 3)
        {
            GameObject.Find("stick").transform.GetChild(1).transform.DOScale(new Vector2(1, 1), 1.5f);
            GameObject.Find("d_1").transform.GetComponent<SpriteRenderer>().sprite = arrSp[2];
            // On the third pass, a zero scale hides d_1 at once, while stick, b_out_dirt and brush
            // change places after the same 6 s delay the bucket uses.
            GameObject.Find("d_1").transform.localScale = new Vector2(0, 0);
            GameObject.Find("stick").transform.DOLocalMoveX(-8f, 1).SetDelay(6f);
            GameObject.Find("b_out_dirt").transform.DOLocalMoveX(-8f, 1).SetDelay(6f);
            GameObject.Find("brush").transform.DOMoveX(0, 1).SetDelay(6f);
            GameObject.Find("tk").GetComponent<ParticleSystem>().Play();
            GameObject.Find("s_particle").GetComponent<AudioSource>().Play();
        }
        GameObject.Find("stick").transform.DOMove(new Vector2(-1.2f, 2.08f), 0.5f).SetDelay(1f);
        GameObject.Find("stick").transform.DORotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(onCompleteNetPrep1Dirt).SetDelay(1f);
    }
    public void onCompleteNetPrep1Dirt()
    {
        GameObject.Find("stick").GetComponent<SpriteRenderer>().sortingOrder = 1000;
        GameObject.Find("stick").transform.DOMove(new Vector2(-2.32f, 0.5f), 0.5f).SetEase(Ease.Linear);
        StartCoroutine(flip_the_stick());
    }


    IEnumerator flip_the_stick()
    {
        yield return new WaitForSeconds(1);
        GameObject.Find("stick").transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        GameObject.Find("s_dirt").GetComponent<AudioSource>().Play();
        // Child 1 of the stick grew to scale 1 in onCompleteNetPrepDirt; this undoes that growth
        // over 2.5 s while the stick tips.
        GameObject.Find("stick").transform.GetChild(1).transform.DOScale(new Vector2(0, 0), 2.5f);
        GameObject.Find("stick").transform.DORotate(new Vector3(0, 0, 30), 0.5f, RotateMode.WorldAxisAdd).SetEase(Ease.Linear);
        yield return new WaitForSeconds(3);
        GameObject.Find("stick").transform.DORotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast).SetEase(Ease.Linear);
        GameObject.Find("stick").AddComponent<Drag>();
    }
}
