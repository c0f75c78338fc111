/*
 * While enabled, loops an ease-in-out scale tween from the target's captured scale to that scale
 * times hover. On disable, it restores the tween's scale and stops the tween.
 */
using UnityEngine;

public class EffectScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(2f, 2f, 2f);
    public float duration = 0.3f;

    bool mInitDone = false;
    Vector3 mScale;

    void Init()
    {
        mInitDone = true;
        // Falls back to this object; mScale is captured only once, so later scale changes are not
        // picked up.
        if (tweenTarget == null) tweenTarget = transform;
        mScale = tweenTarget.localScale;
    }

    void OnEnable()
    {
        if (!mInitDone) Init();
        TweenScale tween = TweenScale.Begin(tweenTarget.gameObject, duration, Vector3.Scale(mScale, hover));
        tween.method = UITweener.Method.EaseInOut;
        tween.style = UITweener.Style.Loop;
    }

    void OnDisable()
    {
        if (tweenTarget != null)
        {
            TweenScale ts = tweenTarget.GetComponent<TweenScale>();

            if (ts != null)
            {
                ts.scale = mScale;
                ts.enabled = false;
            }
        }
    }


}
