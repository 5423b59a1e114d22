/*
 * Holds game state that several scripts share in one lazily created instance. The first read of
 * Instance builds it, and because it sits in a static field it lasts while the application runs,
 * across scene loads.
 */
using UnityEngine;

public class GameManager
{
    private GameManager()
    {
        
    }

    private static GameManager instance;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }

            return instance;
        }
    }



    public bool check;
    public bool b_isRateCall;

    public int questionCounter = 1;
    public int sceneCounter = 1;

    public string currentBoxName;
    public string currentRibbonName;
    public string sceneName;
    public Vector2 oldPos;
    public int giftSpriteId;
    public int bubbleCounter;
}
