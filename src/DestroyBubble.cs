/*
 * Attached to each bubble. A tap pops it with particles and sound, counts it in GameManager, and
 * flies it toward the coin counter. The stored coin total changes when the bubble shows a coin or
 * a bomb. Every bubble also polls BubbleGame's timer to show the end popup.
 */
using UnityEngine;
using DG.Tweening;

public class DestroyBubble : MonoBehaviour {

	void Start () {
		GameObject.Find ("coinText").GetComponent<tk2dTextMesh> ().text = PlayerPrefs.GetInt ("coins") + "";
	}

	void Update () {
		if (FindObjectOfType<BubbleGame> ().timeCounter <= 0) {
			// Setting the shared counter to 100 latches the end: the first bubble to see zero
			// shows the popup and effects, and later Updates no longer match.
			FindObjectOfType<BubbleGame> ().timeCounter = 100;
			GameObject.Find ("POPUP").transform.DOMoveY (0, 1f).SetEase (Ease.InOutBounce);
			GameObject.Find ("tk").GetComponent<ParticleSystem> ().Play ();
			GameObject.Find ("s_particle").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("s_final").GetComponent<AudioSource> ().Play ();
		}
	}
	void OnMouseDown(){
		GameManager.Instance.bubbleCounter++;
		GameObject.Find ("bb").transform.position = gameObject.transform.position;
		GameObject.Find ("bb").GetComponent<ParticleSystem> ().Play ();
		GameObject.Find ("ss").GetComponent<AudioSource> ().Play ();
		// Disabling the collider stops a second tap on the shrinking bubble.
		gameObject.transform.GetComponent<BoxCollider2D> ().enabled = false;
		gameObject.transform.DOScale (new Vector2 (0, 0), 0.5f);
		gameObject.transform.DOLocalMove (GameObject.Find ("coinCounter").transform.position, 0.5f);
		if (gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite.name == "coin") {
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 1);
			GameObject.Find ("coinText").GetComponent<tk2dTextMesh> ().text = PlayerPrefs.GetInt ("coins") + "";
		}
		if (gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite.name == "bomb") {
			// No floor is applied, so a bomb at 0 coins stores -1.
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - 1);
			GameObject.Find ("coinText").GetComponent<tk2dTextMesh> ().text = PlayerPrefs.GetInt ("coins") + "";
		}
		if (FindObjectOfType<BubbleGame> ().timeCounter <= 0) {
			GameObject.Find ("POPUP").transform.DOMoveY (0, 1f).SetEase (Ease.InOutBounce);
		}
	}
}
