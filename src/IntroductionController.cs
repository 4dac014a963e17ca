/*
 * Shows one on-screen hint sprite that tracks a world transform and fades in and out through a
 * tween. Triggers call SetData to pick the sprite by hint id, place it and start the fade-in. Each
 * Update projects the followed world point onto the UI and fades the hint out once the player
 * gives the input that the hint id asks for. The instance also records whether any horizontal move
 * or jump input has been seen, and triggers read these flags to skip hints the player already
 * knows.
 */
using UnityEngine;

public class IntroductionController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so Get returns null until an instance has woken; the last instance to wake
    /// replaces any earlier one.
    /// </summary>
    static IntroductionController m_Instance;

    Vector3 m_CurrentVelocity;
    [HideInInspector]
    public bool hasMove, hasJump;    // 是否触发过移动和跳跃
    [HideInInspector]
    public bool canChange = false;
    public int curID = -1;
    public int triggerObjectID = -1;
    public TweenAlpha tween;
    UISprite m_Sprite;
    public float damping;
    public Transform follow;
    Vector3 m_Offset;

    public static IntroductionController Get()
    {
        return m_Instance;
    }
    void Awake()
    {
        m_Sprite = transform.GetComponentInChildren<UISprite>();
        m_Instance = this;
        // Hidden right after registering, so the hint stays invisible until SetData activates it.
        gameObject.SetActive(false);
    }
    
    public void SetData(int id, int objectID, Transform followTrans)
    {
        SetData(id, objectID, followTrans, Quaternion.identity, Vector3.zero);
    }
    public void SetData(int id, int objectID, Transform followTrans, Quaternion direction, Vector3 offset)
    {
        gameObject.SetActive(true);
        curID = id;
        triggerObjectID = objectID;
        follow = followTrans;
        transform.localRotation = direction;
        m_Offset = offset;
        // Ids 2 to 4 share one sprite; ids outside 1 to 8 keep whatever sprite was set before.
        switch (id)
        {
            case 1:
                m_Sprite.spriteName = "move";
                break;
            case 2:
            case 3:
            case 4:
                m_Sprite.spriteName = "interact";
                break;
            case 5:
                m_Sprite.spriteName = "updown";
                break;
            case 6:
                m_Sprite.spriteName = "space";
                break;
            case 7:
                m_Sprite.spriteName = "switch";
                break;
            case 8:
                m_Sprite.spriteName = "door";
                break;
            default:
                break;
        }
        m_Sprite.MakePixelPerfect();
        // Calling Update here puts the hint at its target at once, before the fade-in starts,
        // instead of a frame later.
        Update();
        tween.PlayForward();
    }
    void Update()
    {
        if(follow != null)
        {
            // The world point goes to screen space with the main camera, then back to world space
            // with the camera that renders this object's layer; z is then flattened to 0 so the
            // hint lies on the UI plane.
            Vector3 p = Camera.main.WorldToScreenPoint(follow.position + m_Offset);
            p = NGUITools.FindCameraForLayer(gameObject.layer).ScreenToWorldPoint(p);
            p.z = 0.0f;
            transform.position = p;
        }
        switch(curID)
        {
            case 1:
                if(InputController.Get().x != 0.0f)
                {
                    Exit();
                }
                break;
            case 6:
                if(InputController.Get().jump)
                {
                    Exit();
                }
                break;
            case 7:
                if (InputController.Get().Qbutton)
                {
                    Exit();
                }
                break;
            default:
                break;
        }
        // These flags are set whether or not a hint is showing, and nothing here clears them.
        if (InputController.Get().jump)
        {
            hasJump = true;
        }
        if(InputController.Get().x != 0.0f)
        {
            hasMove = true;
        }
    }
    /// <summary>
    /// Only reverses the fade; the object stays active and keeps tracking.
    /// </summary>
    public void Exit()
    {
        tween.PlayReverse();
    }
}
