/*
 * Lets the player steer a claw along x between leftPoint and rightPoint and drop it to grab with
 * jump, once canControl is set. It drives Paw_AnimationStateListener by playing animation "2". The
 * listener sets m_HoldObject and unlocks movement when that animation completes.
 */
using UnityEngine;

public class PawController : MonoBehaviour
{
    public float leftPoint;
    public float rightPoint;
    public Transform anchor;
    public BoxCollider platform;
    [HideInInspector] public bool canControl;
    bool m_CanCatch;
    [HideInInspector] public bool m_CanMove;
    [HideInInspector] public bool m_CanRelease;
    [HideInInspector] public bool m_HoldObject;
    AnimationStateListener m_AnimationListener;

    private void Awake()
    {
        m_AnimationListener = GetComponent<AnimationStateListener>();
        canControl = false;
        m_CanCatch = true;
        m_CanMove = true;
        m_HoldObject = false;
        m_CanRelease = false;
    }

    void Update()
    {
        if (canControl)
        {
            // The claw moves at a fixed 5 units per second. The bound is checked before the step,
            // so the claw can end slightly past it.
            if (InputController.Get().x > 0 && m_CanMove)
            {
                if (transform.position.x < rightPoint)
                {
                    m_CanCatch = false;
                    transform.position += new Vector3(5f, 0f, 0f) * Time.deltaTime;
                }
            }

            if (InputController.Get().x < 0 && m_CanMove)
            {
                if (transform.position.x > leftPoint)
                {
                    m_CanCatch = false;
                    transform.position -= new Vector3(5f, 0f, 0f) * Time.deltaTime;
                }
            }

            // m_CanCatch is cleared while the claw moves and restored when input x is zero, so a
            // grab needs the horizontal input released first.
            if (InputController.Get().x == 0)
            {
                m_CanCatch = true;
            }

            // Starting a grab locks movement and release until the listener sees animation "2"
            // complete.
            if (InputController.Get().jump && m_CanCatch && !m_HoldObject)
            {
                m_AnimationListener.ChangeToState("2", 0, false);
                m_CanRelease = false;
                m_CanMove = false;
            }
        }
    }
}
