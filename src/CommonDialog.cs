/*
 * Confirm/cancel dialog that fades in through its TweenAlpha each time it is enabled, and fades
 * out on Close, deactivating once alpha reaches zero. init sets the text and callbacks, and shows
 * each button only if its callback is non-null. m_locked lets just one button press through per
 * opening and resets on each OnEnable.
 */
using UnityEngine;
using System;

public class CommonDialog : MonoBehaviour {

    public UILabel title;
    public Transform confirm;
    public Transform cancel;

    private Action m_confirmCall;
    private Action m_cancelCall;

    private bool m_locked;

    private TweenAlpha m_ta;

    private void Awake()
    {
        m_ta = GetComponent<TweenAlpha>();
        // The finished event fires after both fades, but only the fade-out ends at alpha 0 and
        // deactivates the dialog.
        m_ta.onFinished.Add(new EventDelegate(TweenAlphaFinieshed));
    }

    private void OnEnable()
    {
        m_locked = false;

        m_ta.ResetToBeginning();
        m_ta.PlayForward();
    }

    public void init (string text, Action confirmCall, Action cancelCall = null, string confirmText = "确定", string cancelText = "取消") {

        title.text = text;
        m_confirmCall = confirmCall;
        m_cancelCall = cancelCall;

        confirm.gameObject.SetActive(m_confirmCall != null);
        cancel.gameObject.SetActive(m_cancelCall != null);

        confirm.GetComponent<UILabel>().text = confirmText;
        cancel.GetComponent<UILabel>().text = cancelText;
    }

    public void OnConfirm () {

        if (m_locked) return;
        m_locked = true;

        TweenScale ts = confirm.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.PlayForward();

        // The callback runs before the fade-out starts, while the dialog is still active.
        if (m_confirmCall != null) m_confirmCall();

        Close();
    }

    public void OnCancel () {

        if (m_locked) return;
        m_locked = true;

        TweenScale ts = cancel.GetComponent<TweenScale>();
        ts.ResetToBeginning();
        ts.PlayForward();

        if (m_cancelCall != null) m_cancelCall();

        Close();
    }

    public void Open () {

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    public void Close () {

        if (gameObject.activeSelf)
        {
            m_ta.PlayReverse();
        }
    }

    public void TweenAlphaFinieshed () {

        if (m_ta.value == 0)
        {
            gameObject.SetActive(false);
        }
    }
}
