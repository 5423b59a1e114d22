/*
 * Runs the balloon-popping round. After an intro, it spawns a balloon every second for sixty
 * ticks, keeps the score and time text current, and slides in the final panel when the round ends.
 * Spawning shares the gift sprite id through GameManager, and DestroyBallon instances raise
 * ScoreCounter when gift balloons are clicked. The round ends when TimeCounter reaches zero or
 * when ScoreCounter reaches 25, and either way the spawn repeat is cancelled.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BalloonGamePlay : MonoBehaviour {

	public GameObject[] Balloons;
	public int ScoreCounter;

	/// <summary>
	/// Both arrays are indexed by the same colourIndex, so a balloon's upper and body sprites
	/// always share a colour.
	/// </summary>
	string[] balloonNameUpper = new string[] { "red_u", "purple_u", "pink_u", "green_u" };
	string[] balloonName = new string[] { "red_b", "purple_b", "pink_b", "green_b" };

	/// <summary>
	/// Drops by one per spawn, so the round lasts 60 spawns and reaches zero about 65 seconds after
	/// Start, counting the 5 second first delay.
	/// </summary>
	int TimeCounter = 60;

	void Start () {
		GameManager.Instance.sceneName = "ballon";
		// The first spawn waits 5 seconds, after the intro sequence has finished and the pause
		// menu has slid in at about 4 seconds.
		InvokeRepeating ("Spawning",5f,1f);
		StartCoroutine (showIntro ());
	}

	IEnumerator showIntro() {
		iTween.MoveTo(GameObject.Find("D_intro"), iTween.Hash("x",0f,"y",0f,"easetype", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds (3f);
		GameObject.Find ("D_intro").transform.DOScale (new Vector2 (0, 0), 0.5f).SetEase(Ease.Linear);
		yield return new WaitForSeconds (1f);
		GameObject.Find ("Paused_Menu").transform.DOMoveX (-4.2f, 0.5f);

	}

	void Update () {

		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel (1);
		}

		GameObject.Find("score").transform.GetComponent<tk2dTextMesh> ().text = ScoreCounter + "/25";


		// TimeCounter only changes inside Spawning, and CancelInvoke stops Spawning, so once it is
		// zero it stays zero and this block runs again every frame.
		if (TimeCounter == 0) {
			if (ScoreCounter < 25) {
				GameObject.Find ("D_final").transform.DOMove (new Vector2 (0, 0), 1f);
				// Only the losing path shrinks child 4 of the final panel.
				GameObject.Find ("D_final").transform.GetChild (4).transform.DOScale (new Vector2 (0, 0), 0.1f);
				GameObject.Find ("Paused_Menu").transform.DOMoveX (-6f, 0.5f);
			}
			CancelInvoke ();
		}
		if (ScoreCounter >= 25) {
			CancelInvoke ();
			GameObject.Find ("D_final").transform.DOMove (new Vector2 (0, 0), 1f);
			GameObject.Find ("Paused_Menu").transform.DOMoveX (-6f, 0.5f);
		}
	}

	void Spawning(){
		// The integer overload excludes the top, so balloonIndex is 0 or 1 and colourIndex is 0 to
		// 3.
		int balloonIndex = Random.Range (0, 2);
		int colourIndex = Random.Range (0, 4);
		// Random.Range with ints excludes the upper bound, so giftSpriteId is 0..15 and the == 16
		// branch never runs.
		GameManager.Instance.giftSpriteId = Random.Range (0, 16);
		// Shifts three ids down: 4 becomes 3, 9 becomes 8 and 15 becomes 14, so those ids never
		// appear as gifts.
		if (GameManager.Instance.giftSpriteId == 4 || GameManager.Instance.giftSpriteId == 9 || GameManager.Instance.giftSpriteId == 15 || GameManager.Instance.giftSpriteId == 16) {
			if (GameManager.Instance.giftSpriteId == 15) {
				GameManager.Instance.giftSpriteId = 14;
			} else if (GameManager.Instance.giftSpriteId == 16) {
				GameManager.Instance.giftSpriteId = 17;
			} else {
				GameManager.Instance.giftSpriteId--;
			}
		}
		// The integer overload gives x from -4 to 3, and balloons start below the view at y -5.
		GameObject balloon = Instantiate (Balloons [balloonIndex], new Vector2 (Random.Range (-4, 4), -5), Quaternion.identity);
		// Only prefab 0 carries a gift, and DestroyBallon later reads this child 2 sprite name to
		// build the flying gift.
		if (balloonIndex == 0) {
			balloon.transform.GetChild (2).GetComponent<tk2dSprite> ().spriteId = GameManager.Instance.giftSpriteId; 
		}
		balloon.transform.GetChild (1).GetComponent<tk2dSprite> ().SetSprite (balloonName [colourIndex]);
		balloon.transform.GetChild (0).GetComponent<tk2dSprite> ().SetSprite (balloonNameUpper[colourIndex]);
		balloon.transform.parent = GameObject.Find ("parent").transform;
		TimeCounter--;
		GameObject.Find ("time").transform.GetComponent<tk2dTextMesh> ().text = "" + TimeCounter;
	}

	void pop(){
		print ("PPOP");
	}
	void home(){
		Application.LoadLevel (0);
	}
	void next(){
		Application.LoadLevel (1);
	}
	void restart(){
		Application.LoadLevel (Application.loadedLevel);
	}
	void rate(){
		print ("rateus ");
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app.two");
	}
	void more(){
		print ("moregames");
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
}
