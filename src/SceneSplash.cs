/*
 * Runs a timed fade of a black NGUI sprite driven by one of six inspector curves. StartSplash
 * picks the curve for the mode, takes the time of its last key as the duration, stores the
 * callback and enables the component. Each Update then evaluates that curve at the real time
 * elapsed since the start. Unless UI mode is on, it sets the mask's alpha to one minus the curve
 * value. After the duration it fires the callback once and may hide the mask and switch itself
 * off.
 */
using UnityEngine;


[AddComponentMenu("Image Effects/SceneSplash")]
public class SceneSplash : MonoBehaviour
{
    private float mStartTime = 0f;
    private float mDuration;
    public Shader shader1;
    public Shader shader2;
    private bool mCallBack = false;
    private bool mUIEnable;
    private bool mActive;
    public enum FadeMode
    {
        SceneStart,
        SceneStart2,
        SceneEnd,
        SceneEnd2,
        SceneStart3,
        SceneEnd3
    }
    public FadeMode _fadeMode = FadeMode.SceneStart;
    public UISprite blackMask;
    public AnimationCurve _SceneStartCurve;
    public AnimationCurve _SceneStartCurve2;
    public AnimationCurve _SceneStartCurve3;
    public AnimationCurve _SceneEndCurve;
    public AnimationCurve _SceneEndCurve2;
    public AnimationCurve _SceneEndCurve3;
    public delegate void OnCallbackWhenFinish();
    public OnCallbackWhenFinish callbackWhenFinish;
    private float splashValue = 0;
    public void StartSplash(FadeMode mode,bool UIEnable,OnCallbackWhenFinish callback,bool active = false)
    {
        enabled = true;
        // Real time since startup is used, so the fade runs at the same pace when Time.timeScale
        // is changed or zero.
        mStartTime = Time.realtimeSinceStartup;
        _fadeMode = mode;
        mCallBack = false;
        mUIEnable = UIEnable;
        mActive = active;
        switch (_fadeMode)
        {
            case FadeMode.SceneStart:
                // The duration is the time of the curve's last key, so the curve's length sets how
                // long the fade takes.
                mDuration = _SceneStartCurve.keys[_SceneStartCurve.length - 1].time;
                break;
            case FadeMode.SceneStart2:
                mDuration = _SceneStartCurve2.keys[_SceneStartCurve2.length - 1].time;
                break;
            case FadeMode.SceneStart3:
                mDuration = _SceneStartCurve3.keys[_SceneStartCurve3.length - 1].time;
                break;
            case FadeMode.SceneEnd:
                mDuration = _SceneEndCurve.keys[_SceneEndCurve.length - 1].time;
                break;
            case FadeMode.SceneEnd2:
                mDuration = _SceneEndCurve2.keys[_SceneEndCurve2.length - 1].time;
                break;
            case FadeMode.SceneEnd3:
                mDuration = _SceneEndCurve3.keys[_SceneEndCurve3.length - 1].time;
                break;
        }
        // The callback is replaced on each call; mCallBack was reset above, so a new splash can
        // fire its callback again.
        callbackWhenFinish = callback;
    }
    // Update is called once per frame
    void Update()
    {
        // The curve value is read as visibility: 1 gives a fully clear mask (alpha 0) and 0 a
        // fully black one.
        splashValue = 0;
        switch (_fadeMode)
        {
            case FadeMode.SceneStart:
                splashValue = _SceneStartCurve.Evaluate(Time.realtimeSinceStartup - mStartTime);
                break;
            case FadeMode.SceneStart2:
                splashValue = _SceneStartCurve2.Evaluate(Time.realtimeSinceStartup - mStartTime);
                break;
            case FadeMode.SceneStart3:
                splashValue = _SceneStartCurve3.Evaluate(Time.realtimeSinceStartup - mStartTime);
                break;
            case FadeMode.SceneEnd:
                splashValue = _SceneEndCurve.Evaluate(Time.realtimeSinceStartup - mStartTime);
                break;
            case FadeMode.SceneEnd2:
                splashValue = _SceneEndCurve2.Evaluate(Time.realtimeSinceStartup - mStartTime);
                break;
            case FadeMode.SceneEnd3:
                splashValue = _SceneEndCurve3.Evaluate(Time.realtimeSinceStartup - mStartTime);
                break;
        }
        // With UIEnable set, the mask is left alone and the callback never fires; the curve is
        // still evaluated each frame.
        if (!mUIEnable)
        {
            if (!blackMask.gameObject.activeSelf)
            {
                blackMask.gameObject.SetActive(true);
            }
            blackMask.alpha = 1 - splashValue;
            if (Time.realtimeSinceStartup - mStartTime > mDuration)
            {
                // mCallBack ensures the callback runs once per splash. With a null callback,
                // DisableDetailUI is also skipped.
                if (!mCallBack)
                {
                    if (callbackWhenFinish != null)
                    {
                        mCallBack = true;
                        callbackWhenFinish();
                        DisableDetailUI();
                    }
                }
                // A curve that ends at 0 leaves the black mask shown and the component running
                // after the callback. When mActive is set, the component likewise stays on and
                // keeps the mask.
                if (!mActive && splashValue!=0)
                {
                    enabled = false;
                    blackMask.gameObject.SetActive(false);
                }
            }
        }
    }
    #region private method
    private void DisableDetailUI()
    {
        if (UIController.Instance && UIController.Instance.settingControl)
        {
            UIController.Instance.settingControl.CloseDetailUI();
        }
    }
    #endregion
}
