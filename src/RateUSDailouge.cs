using UnityEngine;

/// <summary>
/// The rate-us dialog waits out of view until LastScene calls ShowCallOut, which slides it in to x = 0.
/// </summary>
public class RateUSDailouge : MonoBehaviour
{
    public void ShowCallOut()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
    }
}
