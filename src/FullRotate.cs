/*
 * Starts one endless DOTween effect on this object at Start, chosen in the Inspector through
 * currentEffect.
 */
using UnityEngine;
using DG.Tweening;

public class FullRotate : MonoBehaviour
{


    public enum SelectEffect
    {
        rotateInLoop, scalePingPong, shakePositionInLoop,
        shakeScaleInLoop, shakeRotationInLoop,
        moveRightInLoop, moveLeftInLoop, jumpInLoop
    };
    public SelectEffect currentEffect;
    public enum easeType
    {
        Linear, InElastic, Flash, InBack, InBounce, InCirc, InOutBack,
        InExpo, InOutBounce, InOutCirc, InOutCubic, InOutElastic, InOutExpo, InFlash
    }
    public string easetype;
    public float rotTime;
    void Start()
    {
        if (currentEffect == SelectEffect.rotateInLoop)
        {
            // WorldAxisAdd adds a full turn about world z each second, and SetLoops(-1) repeats it
            // forever, so the spin never ends.
            transform.DORotate(new Vector3(0, 0, 360), 1, RotateMode.WorldAxisAdd).SetLoops(-1).SetEase(Ease.InFlash);
        }
        if (currentEffect == SelectEffect.scalePingPong)
        {
            // Scales to 1.05 over one second and back, ping-ponging forever.
            transform.DOScale(new Vector2(1.05f, 1.05f), 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InElastic);
        }
        if (currentEffect == SelectEffect.shakePositionInLoop)
        {
            // Shakes the position for 0.3 s with strength 1, vibrato 1 and randomness 90, without
            // snapping, and restarts forever.
            transform.DOShakePosition(0.3f, 1, 1, 90, false).SetLoops(-1).SetEase(Ease.Linear);
        }


    }
}
