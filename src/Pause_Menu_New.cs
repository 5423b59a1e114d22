/*
 * Animates a pause menu whose six buttons fold into and fan out from PauseBtn, and routes each
 * button to a scene load or external link. pause spreads the buttons and turns their colliders on.
 * close turns the colliders off and tweens the buttons back onto PauseBtn. Scene changes wait half
 * a second in a coroutine and then request an interstitial from DMAD.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Pause_Menu_New : MonoBehaviour {

	/// <summary>
	/// When true, home and fb fan out to negative local X; when false, to the mirrored positive X.
	/// The Y targets are the same either way.
	/// </summary>
	public bool Right;

	private void Start () {

	}

	public void close(){
		// Colliders are switched off first, so the collapsing buttons cannot be pressed during the
		// 0.5 second tween.
		for (int i=0; i<GameObject.Find("PauseBtn").transform.childCount; i++) {
			GameObject.Find("PauseBtn").transform.GetChild (i).GetComponent<BoxCollider> ().enabled = false;
		}
		GameObject.Find ("rate").transform.DOMove (GameObject.Find ("PauseBtn").transform.position, 0.5f);
		GameObject.Find ("back").transform.DOMove (GameObject.Find ("PauseBtn").transform.position, 0.5f);
		GameObject.Find ("home").transform.DOMove (GameObject.Find ("PauseBtn").transform.position, 0.5f);
		GameObject.Find ("restart").transform.DOMove (GameObject.Find ("PauseBtn").transform.position, 0.5f);
		GameObject.Find ("close").transform.DOMove (GameObject.Find ("PauseBtn").transform.position, 0.5f);
		GameObject.Find ("fb").transform.DOMove (GameObject.Find ("PauseBtn").transform.position, 0.5f);		
		PressSound();
	}
	
	public void pause(){
		PressSound ();		
		if(Right){
			GameObject.Find ("rate").transform.DOLocalMoveY (-2.31f, 0.5f);
			GameObject.Find ("back").transform.DOLocalMoveY (-1.53f, 0.5f);
			GameObject.Find ("home").transform.DOLocalMoveX (-0.86f, 0.5f); 
			GameObject.Find ("restart").transform.DOLocalMoveY (-0.78f, 0.5f);
			GameObject.Find ("close").transform.DOLocalMoveY (-3.07f, 0.5f);
			GameObject.Find ("fb").transform.DOLocalMoveX (-1.642f, 0.5f);
		}else{
			GameObject.Find ("rate").transform.DOLocalMoveY (-2.31f, 0.5f);
			GameObject.Find ("back").transform.DOLocalMoveY (-1.53f, 0.5f);
			GameObject.Find ("home").transform.DOLocalMoveX (0.86f, 0.5f);
			GameObject.Find ("restart").transform.DOLocalMoveY (-0.78f, 0.5f);
			GameObject.Find ("close").transform.DOLocalMoveY (-3.07f, 0.5f);
			GameObject.Find ("fb").transform.DOLocalMoveX (1.642f, 0.5f);
		}
		
		// Enabled as the tweens start, so the buttons respond while still moving out.
		for (int i=0; i<GameObject.Find("PauseBtn").transform.childCount; i++) {
			GameObject.Find("PauseBtn").transform.GetChild (i).GetComponent<BoxCollider> ().enabled = true;
		}		
		// An interstitial is requested every time the menu opens.
		DMAD.Instance.ShowInterstitial("ads");
	}
	public void home(){
		PressSound();		
		StartCoroutine(w_home());
	}
	public void restart(){
		PressSound();		
		StartCoroutine(w_restart());
	}
	public void back(){
		PressSound();		
		StartCoroutine(w_back());
	}
	public void rate(){
		PressSound();		
		StartCoroutine(w_rate());
	}
	public void PressSound(){
	}
	
	
	/// <summary>
	/// Each of these coroutines waits 0.5 seconds before acting.
	/// </summary>
	IEnumerator w_rate() {
		yield return new WaitForSeconds(.5f);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.app.one");
	}
	IEnumerator w_back() {
		yield return new WaitForSeconds(.5f);
		// Goes back one build index.
		Application.LoadLevel (Application.loadedLevel - 1);
		DMAD.Instance.ShowInterstitial("ads");
	}
	IEnumerator w_restart() {
		yield return new WaitForSeconds(.5f);
		Application.LoadLevel (Application.loadedLevel);
		DMAD.Instance.ShowInterstitial("ads");
	}
	IEnumerator w_home() {
		yield return new WaitForSeconds(.5f);
		Application.LoadLevel (0);
		DMAD.Instance.ShowInterstitial("ads");
	}
	public void facebook(){
		// The link comes from the Links_Fun object found in the scene.
		print(FindObjectOfType<Links_Fun>().facebook);
		Application.OpenURL (FindObjectOfType<Links_Fun>().facebook);
	}
}
