/*
 * When a 3D collision begins, this object's local scale is reset from a (0.5, 0.5) vector and its
 * iTweenPath component is removed.
 */
using UnityEngine;
using DG.Tweening;
public class ColliderDetector : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnCollisionEnter(Collision other)
    {
        gameObject.transform.localScale = new Vector2(0.5f, 0.5f);
        Destroy(gameObject.GetComponent<iTweenPath>());
    }
	
}
