using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FishAnim : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitAnim());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Fish children pop in one at a time, 0.5 s apart, each bouncing to scale 1 over 0.5 s.
    /// childCount is read again on every pass.
    /// </summary>
    IEnumerator WaitAnim()
    {
        for (int i = 0; i < GameObject.Find("fish").transform.childCount; ++i)
        {
            yield return new WaitForSeconds(0.5f);
            GameObject.Find("fish").transform.GetChild(i).transform.DOScale(new Vector2(1f,1f),0.5f).SetEase(Ease.OutBounce);
        }
    }
}
