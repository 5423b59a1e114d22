/*
 * Attached to each balloon. On a left click it casts a point at the cursor, and if this balloon
 * was hit it pops with particles and sound. A balloon tagged "balloon" also spawns a gift copy
 * that flies to the score and raises BalloonGamePlay.ScoreCounter, capped at 25. One tagged
 * "empty" only pops.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class DestroyBallon : MonoBehaviour {

	void Start () {	
		InvokeRepeating ("checkBalloonPosition", 1f, 1f);
	}

	void Update () {
		
		// Every balloon casts the same ray on each click; only the balloon whose collider is hit pops.
		if (Input.GetMouseButtonDown (0)) {			
			Vector2 rayOrigin = Camera.main.ScreenToWorldPoint (Input.mousePosition);			
			// A zero direction turns the raycast into a point query at the click position.
			RaycastHit2D hit = Physics2D.Raycast (rayOrigin, Vector2.zero);

			if (hit.collider != null && hit.collider.gameObject == gameObject) {
				Debug.Log (hit.collider.name);
				if (gameObject.transform.tag == "balloon") {
					print ("gift");
					GameObject.Find ("balloonParticle").transform.position = new Vector2 (gameObject.transform.position.x, gameObject.transform.position.y + 0.5f);
					GameObject.Find ("balloonParticle").GetComponent<ParticleSystem> ().Play ();
					GameObject gift = Instantiate (GameObject.Find ("gift_new"), new Vector2 (gameObject.transform.position.x, gameObject.transform.position.y + 0.5f), Quaternion.identity);
					// The gift takes the sprite name that BalloonGamePlay.Spawning put on the
					// balloon's child 2.
					gift.transform.GetComponent<tk2dSprite> ().SetSprite (gameObject.transform.GetChild (2).GetComponent<tk2dSprite> ().CurrentSprite.name);
					print (gameObject.transform.GetChild (2).GetComponent<tk2dSprite> ().CurrentSprite.name);
					gift.transform.DOMove (GameObject.Find ("score").transform.position, .5f);
					gift.transform.DOScale (new Vector2 (0,0), .5f);
					// Destroy takes effect at the end of the frame, so the score and sound lines
					// below still run.
					Destroy (gameObject);
					// Increments only below 25, and the next check clamps larger values back to
					// 25; for example, 24 becomes 25 and 25 stays 25.
					if (FindObjectOfType<BalloonGamePlay> ().ScoreCounter < 25) {
						FindObjectOfType<BalloonGamePlay> ().ScoreCounter++;
					}
					if (FindObjectOfType<BalloonGamePlay> ().ScoreCounter > 25) {
						FindObjectOfType<BalloonGamePlay> ().ScoreCounter = 25;
					}
					GameObject.Find ("s_pop").GetComponent<AudioSource> ().Play ();
				}
				// hit.collider is this same object, so this tag test reads the object checked just
				// above.
				if (hit.collider.tag == "empty") {				
					print ("empty");
					GameObject.Find ("balloonParticle").transform.position = new Vector2 (gameObject.transform.position.x, gameObject.transform.position.y + 0.5f);
					GameObject.Find ("balloonParticle").GetComponent<ParticleSystem> ().Play ();
					Destroy (gameObject);
					GameObject.Find ("s_pop").GetComponent<AudioSource> ().Play ();
				}
			}
		}
	}
	IEnumerator wait(){
		yield return new WaitForSeconds (1f);
	}
	void checkBalloonPosition(){
		
	}
}
