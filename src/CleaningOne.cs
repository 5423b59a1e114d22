/*
 * Plays the net-catching scene. CleaningOnePrep chains two DOTween callbacks and a coroutine that
 * scoop the net, swap the caught fish for a demo sprite, then place a fish at its new spot.
 * fishCounter, which is public, picks which of three fish is moved. At 3 or more, the coroutine
 * also reveals the next button, plays effects and moves the net away. The same fish-flipping
 * coroutine as the bubble scene animates six fish.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CleaningOne : MonoBehaviour {
	public int fishCounter;
	void Start () {
		StartCoroutine(flipFish("fish-1",20f));
		StartCoroutine(flipFish("fish-2",10f));
		StartCoroutine(flipFish("fish-3",15f));

		StartCoroutine(flipFish("fish-10",10f));
		StartCoroutine(flipFish("fish-20",12f));
		StartCoroutine(flipFish("fish-30",5f));
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {			
			// Escape returns to the scene one build index below this one.
			Application.LoadLevel (Application.loadedLevel - 1);
		}
	}

	IEnumerator flipFish(string fishName, float waitTime){
		yield return new WaitForSeconds (waitTime);
		GameObject.Find (fishName).transform.GetComponent<SpriteRenderer>().flipX = true;
		yield return new WaitForSeconds (waitTime);
		GameObject.Find (fishName).transform.GetComponent<SpriteRenderer>().flipX = false;
		StartCoroutine(flipFish(fishName,waitTime));
	}	


	public void CleaningOnePrep(){
		// WorldAxisAdd adds 90 degrees to the current z rotation instead of setting an absolute
		// angle.
		GameObject.Find("net").transform.DORotate(new Vector3(0,0,90),0.5f,RotateMode.WorldAxisAdd).SetEase(Ease.Linear);
		// Sorting order 19 is used during the scoop; flip_the_net raises it to 200 later.
		GameObject.Find("net").transform.GetComponent<SpriteRenderer> ().sortingOrder = 19;		
		GameObject.Find("net").transform.DOMove(new Vector2(2.82f,1f),0.5f).SetEase(Ease.Linear).OnComplete(onCompleteNetPrep);
	}
	public void onCompleteNetPrep(){
		GameObject.Find ("net").transform.DOMove (new Vector2 (0f, 1), 0.55f).SetEase (Ease.Linear);		
		// onCompleteNetPrep1 fires only when this delayed rotation ends, about one second after
		// this call, once the 0.55 second move is done.
		GameObject.Find ("net").transform.DORotate (new Vector3 (0, 0, 0), 0.5f, RotateMode.Fast).SetEase (Ease.Linear).OnComplete(onCompleteNetPrep1).SetDelay(0.5f);
	}
	public void onCompleteNetPrep1(){
		GameObject.Find ("net").transform.DOMove (new Vector2 (-2.32f, 0.5f), 0.5f).SetEase (Ease.Linear);		
		// Counts 1 to 3 each hide their own fish and show fish_demo at scale 0.6 in its place; any
		// other value hides nothing here.
		if (fishCounter == 1) {
			GameObject.Find ("fish-1").transform.localScale = new Vector2 (0, 0);
			GameObject.Find ("fish_demo").transform.localScale = new Vector2 (0.6f, 0.6f);
		}
		if (fishCounter == 2) {
			GameObject.Find ("fish-2").transform.localScale = new Vector2 (0, 0);
			GameObject.Find ("fish_demo").transform.localScale = new Vector2 (0.6f, 0.6f);
		}
		if (fishCounter == 3) {
			GameObject.Find ("fish-3").transform.localScale = new Vector2 (0, 0);
			GameObject.Find ("fish_demo").transform.localScale = new Vector2 (0.6f, 0.6f);
		}
		// Starts while the 0.5 second move is still running, but the first 1 second wait in
		// flip_the_net outlasts it.
		StartCoroutine (flip_the_net ());
	}
	IEnumerator flip_the_net(){
		GameObject.Find("net").transform.GetComponent<SpriteRenderer> ().sortingOrder = 200;
		yield return new WaitForSeconds (1f);
		GameObject.Find("net").transform.GetComponent<SpriteRenderer> ().flipY = true;
		yield return new WaitForSeconds (.5f);
		if (fishCounter == 1) {
			GameObject.Find ("fish_demo").transform.localScale = new Vector2 (0, 0);
			GameObject.Find ("fish-10").transform.localScale = new Vector2 (0.5f, 0.5f);
		}
		if (fishCounter == 2) {
			GameObject.Find ("fish_demo").transform.localScale = new Vector2 (0, 0);
			GameObject.Find ("fish-20").transform.localScale = new Vector2 (0.5f, 0.5f);
		}
		// This test uses >=, so any count of 3 or more finishes the scene, while 1 and 2 must
		// match exactly.
		if (fishCounter >= 3) {			
			GameObject.Find ("fish_demo").transform.localScale = new Vector2 (0, 0);
			GameObject.Find ("fish-30").transform.localScale = new Vector2 (0.5f, 0.5f);			
			GameObject.Find ("next").transform.DOMoveX (4.25f,.5f);
			GameObject.Find ("tk").GetComponent<ParticleSystem> ().Play ();
			GameObject.Find ("s_particle").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("net").transform.DOMoveX (-5f,.5f);
		}
		// Runs for every count: it hides the net's first child, clears the flip and adds a Drag
		// component to the net.
		GameObject.Find ("net").transform.GetChild (0).transform.localScale = new Vector2 (0, 0);
		GameObject.Find ("net").transform.GetComponent<SpriteRenderer> ().flipY = false;
		GameObject.Find ("net").AddComponent<Drag>();
	}
	void next(){		
		// Loads the next build index and then requests an interstitial from DMAD.
		Application.LoadLevel (Application.loadedLevel + 1);
		DMAD.Instance.ShowInterstitial("ads");
	}
}
