/*
 * Drives a timed bubble round. A popup shows for three seconds, then bubbles spawn every 0.6
 * seconds while a one-second timer counts timeCounter down from 35. Both repeats are cancelled
 * when the timer hits zero. Decoration fish flip back and forth on their own coroutines, and
 * DestroyBubble instances handle taps and watch timeCounter to show the end popup.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BubbleGame : MonoBehaviour {

	public GameObject bubble;
	public Sprite[] ArrayCount;
	public Sprite[] ArrayBar;
	public int barcounter;
	/// <summary>
	/// Public so DestroyBubble can read it and set it to 100 once the round ends.
	/// </summary>
	public int timeCounter=35;
	void Start () {
		StartCoroutine(flipFish("fish-3",10f));
		StartCoroutine(flipFish("fish-4",13f));
		StartCoroutine(flipFish("fish-5",16f));
		StartCoroutine(flipFish("fish-6",19f));
		StartCoroutine(flipFish("fish-7",21f));
		StartCoroutine(flipFish("fish-8",24f));
		StartCoroutine (popBubbles ());
		// Both repeats begin at 5 seconds, after the popup's 3 second hold and 1 second slide
		// away.
		InvokeRepeating ("Spawning", 5f,0.6f);
		InvokeRepeating ("timer", 5f,1f);
	}

	IEnumerator popBubbles(){
		GameObject.Find ("POPUP1").transform.DOMoveY (0, 1f).SetEase (Ease.InOutBounce);
		yield return new WaitForSeconds (3f);
		GameObject.Find("POPUP1").transform.DOMoveY(-10f,1f).SetEase(Ease.Linear);
	}
	void timer(){
		timeCounter = timeCounter - 1;
		GameObject.Find ("timetext").GetComponent<tk2dTextMesh> ().text = timeCounter.ToString ();
		// Cancelling both repeats here is what ends spawning for the round.
		if (timeCounter <= 0) {
			CancelInvoke ("timer");
			CancelInvoke ("Spawning");
		}
	}

	void Update () {

	}


	void Spawning(){
		GameObject newBubble = Instantiate (bubble, new Vector2 (Random.Range (-3f, 3f), -6f), Quaternion.identity);
		// Integer Random.Range means only the first three sprites in ArrayCount can be chosen;
		// DestroyBubble treats the names "coin" and "bomb" specially.
		newBubble.transform.GetChild (0).transform.GetComponent<SpriteRenderer> ().sprite = ArrayCount [Random.Range (0, 3)];
		newBubble.transform.localScale = new Vector2 (0.8f, 0.8f);
		if (barcounter >= 12) {
		}
	}

	void home(){
		GameObject.Find ("s_btn").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel (0);
	}
	void yes(){
		GameObject.Find ("s_btn").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel (Application.loadedLevel);
		DMAD.Instance.ShowInterstitial("ads");
	}
	void rate(){
		GameObject.Find ("s_btn").GetComponent<AudioSource> ().Play ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.app.three");
	}
	void selection(){
		GameObject.Find ("s_btn").GetComponent<AudioSource> ().Play ();
		Application.LoadLevel (6);
		DMAD.Instance.ShowInterstitial("ads");
	}
	/// <summary>
	/// Each call waits, flips, waits, unflips, then starts a fresh copy of itself and ends. With
	/// waitTime 10, a fish flips at 10 s, turns back at 20 s, flips again at 30 s, and so on.
	/// </summary>
	IEnumerator flipFish(string fishName, float waitTime){
		yield return new WaitForSeconds (waitTime);
		GameObject.Find (fishName).transform.GetComponent<SpriteRenderer>().flipX = true;
		yield return new WaitForSeconds (waitTime);
		GameObject.Find (fishName).transform.GetComponent<SpriteRenderer>().flipX = false;
		StartCoroutine(flipFish(fishName,waitTime));
	}

}
