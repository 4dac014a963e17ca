/*
 * Moves this object along x, driven by an AnimationCurve, until the curve's last key time has
 * passed. StartMove sets the start position and time and activates the object. Update shifts x
 * each frame and, once eventTime has passed, runs TriggerEvent a single time. TriggerEvent moves
 * both characters and object 20 to x 420, swaps lights and scene parts, and destroys three trigger
 * parents. When the duration ends, the character gets completeCamAni and this object deactivates.
 */
using UnityEngine;

public class Scene03CameraAnim : MonoBehaviour
{
    public AnimationCurve curve;
    private float m_StartTime;
    private float m_Duration;
    public float eventTime;
    private bool m_EventComplete;

    public void StartMove(Vector3 startPos)
    {
        transform.position = startPos;
        m_StartTime = Time.time;
        // The duration is the time of the curve's last key, so the curve needs at least one key.
        m_Duration = curve.keys[curve.length - 1].time;
        gameObject.SetActive(true);
    }

    void Update()
    {
        float time = Time.time - m_StartTime;

        if (time < m_Duration)
        {
            // The curve value is added to the current x every frame, so it acts as a per-frame
            // step rather than an absolute position. For example, a value of 0.5 held for 60
            // frames moves the object 30 units.
            float dX = transform.position.x + curve.Evaluate(time);
            transform.position = new Vector3(dX, transform.position.y, transform.position.z);
            // m_EventComplete is never reset, so TriggerEvent runs at most once for the life of
            // this component, even across later StartMove calls.
            if (time > eventTime && !m_EventComplete)
            {
                TriggerEvent();
            }
        }
        else
        {
            (SceneController.Get().GetCharacterByID(1) as ABI_Character03).completeCamAni = true;
            gameObject.SetActive(false);
        }
    }

    void TriggerEvent()
    {
        m_EventComplete = true;
        //==================改变角色的位置        
        SceneController.Get().GetCharacterByID(1).SetMove(false);
        SceneController.Get().GetCharacterByID(1).transform.position = new Vector3(420, 1.081f, -1.251f);
        SceneController.Get().GetCharacterByID(1).cameraTargetTrans.localPosition = Vector3.zero;
        SceneController.Get().GetCharacterByID(2).SetMove(false);
        SceneController.Get().GetCharacterByID(2).transform.position = new Vector3(420, 1.081f, -1.2f);
        SceneController.Get().GetCharacterByID(2).cameraTargetTrans.localPosition = Vector3.zero;

        //JC
        JamieFollowController jamie = SceneController.Get().
            GetSkeletonAnimationByID(20).GetComponent<JamieFollowController>();
        jamie.transform.position = new Vector3(420, 2.2f, -1.29f);
        // Object 20 and its JamieTarget are both set to the same point, so the follower has no
        // distance left to cover.
        jamie.JamieTarget.position = new Vector3(420, 2.2f, -1.29f);

        //灯光
        GameObject.Find("Scene_03/Lights/labout").SetActive(false);
        GameObject.Find("Scene_03/Lights").transform.Find("farm").gameObject.SetActive(true);

        //改变静态和动态
        GameObject.Find("Scene_03/DynamicObjects").transform.Find("Part4").gameObject.SetActive(true);
        GameObject.Find("Scene_03/StaticObjects").transform.Find("Part4").gameObject.SetActive(true);

        // Destroys the parent objects of triggers 90, 91 and 92.
        for (int i = 0; i < 3; i++)
        {
            SceneTrigger trigger = SceneController.Get().GetTriggerByID(90 + i);
            Destroy(trigger.transform.parent.gameObject);
        }
    }
}
