/*
 * Holds the lift's state and scene references, keeps three marker points snapped to the floor each
 * frame, and reports whether the lift's x position allows a jump onto the seesaw. A static
 * instance lets animation listeners reach it. The seesaw robot listener clears robotPlay, which
 * CanJumpToSeesaw requires.
 */
using UnityEngine;

public class LiftController : MonoBehaviour
{
    public BoxCollider Platform1;
    public BoxCollider Platform2;
    public BoxCollider LeftBorder1;
    public BoxCollider LeftBorder2;
    public Transform pushPoint;
    public Transform liftPoint1;
    public Transform liftPoint2;
    public Transform abiPoint;
    [HideInInspector] public SkeletonAnimation m_Ani;
    [HideInInspector] public AnimationStateListener m_AnimationStateListener;

    public bool up;

    public float canJumpToSeesawLeftPoint;
    public float canJumpToSeesawMiddlePoint;
    public float canJumpToSeesawRightPoint;
    public bool robotPlay;
    public bool hasInteractWithSeesaw;
    public int ABIUpToSeesawCount;

    /// <summary>
    /// This is set in Start, so Get returns null until a LiftController has started, and the last
    /// one started is the one returned.
    /// </summary>
    private static LiftController m_Instance;

    void Start()
    {
        ABIUpToSeesawCount = 0;
        up = false;
        robotPlay = true;
        hasInteractWithSeesaw = false;
        m_Ani = GetComponent<SkeletonAnimation>();
        m_AnimationStateListener = GetComponent<AnimationStateListener>();
        m_Instance = this;
    }

    void Update()
    {
        //让这些点一直在地面上
        RaycastHit hit;
        // Casts from 1 unit above the point down 2 units, so the point follows the Floor surface
        // within 1 unit above or below it. A miss leaves the point where it was.
        if (Physics.Raycast(pushPoint.position + Vector3.up, Vector3.down, out hit, 2f,
            LayerMask.GetMask("Floor")))
        {
            pushPoint.position = hit.point + new Vector3(0f, 0.001f, 0f);
        }

        if (Physics.Raycast(liftPoint1.position + Vector3.up, Vector3.down, out hit, 2f,
            LayerMask.GetMask("Floor")))
        {
            liftPoint1.position = hit.point + new Vector3(0f, 0.001f, 0f);
        }

        if (Physics.Raycast(liftPoint2.position + Vector3.up, Vector3.down, out hit, 2f,
            LayerMask.GetMask("Floor")))
        {
            liftPoint2.position = hit.point + new Vector3(0f, 0.001f, 0f);
        }
    }

    public static LiftController Get()
    {
        return m_Instance;
    }

    //这个方法判断liftcontroller现在的位置是否可以跳到seesaw
    public bool CanJumpToSeesaw()
    {
        // Bounds are inclusive: for example, left 10 and right 20 allow x from 10 through 20. Even
        // then, the jump is allowed only once robotPlay is false.
        return !robotPlay && transform.position.x >= canJumpToSeesawLeftPoint &&
               transform.position.x <= canJumpToSeesawRightPoint;
    }

    //判断liftcontroller现在的位置是否可以跳到左边
    public bool CanJumpLeftPoint()
    {
        // The middle point splits the range, and x equal to the middle counts as the left side.
        return transform.position.x <= canJumpToSeesawMiddlePoint;
    }
}
