/*
 * Drives a garbage truck along x with a CharacterController. It follows character 1 while that
 * character holds a tiny object, or heads to the garbage object when that character throws
 * garbage. Animation changes go through GarbageTruck_AnimationStateListener, whose events later
 * use garbage, m_Ani and m_Cha from here. Nothing moves until startUp is set, and all driving
 * stops once the listener sets pickUpKey.
 */
using UnityEngine;

public class GarbageTruckController : MonoBehaviour
{
    [SpineAnimation("", "")] public string walk;
    public float speed;
    public float gravity;
    public bool startUp;
    [HideInInspector] public SkeletonAnimation m_Ani;
    [HideInInspector] public GarbageTruck_AnimationStateListener m_AnimationListencer;
    private CharacterController m_Controller;
    private Transform m_Target;
    public ABI_Character02 m_Cha;

    public Vector3 velocity;
    public Transform garbage;
    public bool pickUpKey;

    private void Awake()
    {
        m_Ani = GetComponent<SkeletonAnimation>();
        m_AnimationListencer = GetComponent<GarbageTruck_AnimationStateListener>();
        m_Controller = GetComponent<CharacterController>();
        startUp = false;
        pickUpKey = false;
        m_Ani.Skeleton.FlipX = true;
    }

    private void Update()
    {
        if (!pickUpKey)
        {
            if (startUp)
            {
                // Casts 0.5 units down from the bounds center, lowered by the controller's center
                // offset, against Floor colliders only, so the truck can tilt with the slope
                // beneath it.
                var ray = Physics.RaycastAll(
                    m_Controller.bounds.center - new Vector3(0f, m_Controller.center.y, 0f), Vector3.down, 0.5f,
                    LayerMask.GetMask("Floor"));
                if (ray.Length == 1)
                {
                    var rotation = ray[0].transform.rotation.eulerAngles;
                    // eulerAngles gives z in 0..360, so a 350 degree slope becomes -10 here and
                    // the truck tilts to -8 after the 0.8 scale instead of 280.
                    if (rotation.z > 180f)
                    {
                        rotation = new Vector3(0f, 0f, rotation.z - 360f);
                    }

                    transform.rotation = Quaternion.Euler(rotation * 0.8f);
                }

                // Horizontal speed is cleared every frame, so the truck stands still unless one of
                // the branches below sets it.
                velocity.x = 0f;
                // Character 1 and the garbage are looked up on first use and cached in these
                // fields.
                if (m_Cha == null)
                {
                    m_Cha = SceneController.Get().GetCharacterByID(1) as ABI_Character02;
                }

                if (garbage == null)
                {
                    garbage = SceneController.Get().GetTriggerByID(31).transform.parent;
                }

                if (m_Cha.holdTinyObject)
                {
                    m_Target = m_Cha.transform;
                    var dir = transform.position.x - m_Target.position.x;
                    // FlipX marks that the target lies to the left (dir > 0), and the sign of the
                    // velocity follows it.
                    m_Ani.Skeleton.FlipX = dir > 0;
                    // The truck stops about 2 units short of the character. Once inside that gap,
                    // a walking truck switches back to its idle animation.
                    if (Mathf.Abs(dir) > 2f)
                    {
                        velocity.x = (m_Ani.Skeleton.FlipX ? -1 : 1) * speed;
                        m_AnimationListencer.ChangeToState(walk, 0, true);
                    }
                    else if (m_AnimationListencer.curState == walk)
                    {
                        m_AnimationListencer.ChangeToState("litterbin_stay", 0, false);
                    }
                }
                else if (m_Cha.throwGarbage)
                {
                    m_Target = garbage;
                    var dir = transform.position.x - m_Target.position.x;
                    m_Ani.Skeleton.FlipX = dir > 0;
                    // The garbage is approached much closer than the character, to within 0.5
                    // units in x.
                    if (Mathf.Abs(dir) >= 0.5f)
                    {
                        velocity.x = (m_Ani.Skeleton.FlipX ? -1 : 1) * speed;
                        m_AnimationListencer.ChangeToState(walk, 0, true);
                    }
                    else if (Mathf.Abs(transform.position.y - m_Target.position.y) < 2f)
                    {
                        // Reaching the garbage on roughly the same level (under 2 units apart in
                        // y) consumes the throw and opens the lid. It also blocks pickup until the
                        // listener's leak event allows it again.
                        m_Cha.throwGarbage = false;
                        SceneController.Get().SetInteractiveFieldByID(103, true);
                        m_AnimationListencer.ChangeToState("lajiche_open", 0, false);
                        m_Cha.canPickupGarbage = false;
                    }
                    else
                    {
                        // When the garbage is reached in x but lies 2 or more units away in y, the
                        // throw is still consumed, but the truck only stops walking.
                        m_Cha.throwGarbage = false;
                        SceneController.Get().SetInteractiveFieldByID(103, true);
                        if (m_AnimationListencer.curState == walk)
                        {
                            m_AnimationListencer.ChangeToState("litterbin_stay", 0, false);
                        }
                    }
                }

                // Gravity accumulates into velocity.y every frame, and Move takes a displacement,
                // hence both multiplications by deltaTime.
                velocity.y -= gravity * Time.deltaTime;
                m_Controller.Move(new Vector3(velocity.x, velocity.y, 0f) * Time.deltaTime);
                if (m_Controller.isGrounded)
                {
                    // On the ground, the fall speed is reset to one frame's worth of gravity
                    // rather than zero. This way the next Move still pushes into the floor and the
                    // fall speed never builds up while grounded.
                    velocity.y = -gravity * Time.deltaTime;
                }
            }
        }
    }
}
