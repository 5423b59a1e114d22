using UnityEngine;

public class GetName : MonoBehaviour
{
    /// <summary>
    /// Static, so it holds the last clicked object's name across all instances.
    /// </summary>
    public static string clickedCardName;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnMouseDown()
    {
        clickedCardName = transform.name;
        print(clickedCardName + "-");
    }
}
