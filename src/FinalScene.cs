/*
 * While GameManager.Instance.b_isRateCall is set, AddMask copies the DepthMask object to (x, y, 0)
 * if the point lies strictly inside -2 to 2 on both axes. For example, (1.5, -1) qualifies and (2,
 * 0) does not.
 */
using UnityEngine;

public class FinalScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void AddMask(float x,float y)
    {
        if(GameManager.Instance.b_isRateCall)
        {
            Debug.Log("Rect Start");
            if (x<2f && x>-2f && y<2f && y>-2f)
            {
                Instantiate(GameObject.Find("DepthMask"), new Vector3(x, y, 0), Quaternion.identity);
                Debug.Log("In To The Rect Start");
            }
            Debug.Log("Rect End");

        }
        
    }
}
