/*
 * Moves a platform along x between leftPoint and rightPoint. Move flips direction, picks the
 * target and starts motion. FixedUpdate moves the platform and turns two jump intro triggers on or
 * off depending on x. LateUpdate notices when the target is reached and stops the platform through
 * a coroutine, which after a leftward trip asks character 1's jump controller to re-judge
 * visibility.
 */
using UnityEngine;
using System.Collections;

public class MovingPlateController : MonoBehaviour
{
    public float leftPoint;
    public float rightPoint;
    public float speed;
    public bool startUp;
    /// <summary>
    /// Move flips this before choosing the target, so the first Move goes the opposite way from the
    /// value set in the inspector.
    /// </summary>
    public bool direction;//true左，false右
    private float targetPos;

    private GameObject m_JumpTrigger1;
    private GameObject m_JumpTrigger2;

    void Awake()
    {
        // Both triggers are children of the same Jump object, found by its scene path.
        m_JumpTrigger1 = GameObject.Find("Scene_03/Introductions/IOS/Jump").transform.
            Find("Intro_8").gameObject;
        m_JumpTrigger2 = GameObject.Find("Scene_03/Introductions/IOS/Jump").transform.
            Find("Intro_8_1").gameObject;
    }

    public void Move()
    {
        direction = !direction;
        // For example, direction false becomes true, the target is leftPoint, and motion is toward
        // -x.
        targetPos = direction ? leftPoint : rightPoint;
        startUp = true;
        AudioController.Play("conveyor_start", transform.position);
        AudioController.Play("conveyor_loop", transform.position);
    }

    void FixedUpdate()
    {
        if (startUp)
        {
            // speed is in units per second, negated when moving left. With speed 2 and
            // fixedDeltaTime 0.02, each step moves 0.04 units.
            transform.position += new Vector3(speed, 0, 0) * (direction ? -1 : 1) * Time.fixedDeltaTime;

            // The triggers are active only while the plate moves and x is below 113; once it stops
            // they keep their last state.
            if (transform.position.x < 113.0f)
            {
                m_JumpTrigger1.SetActive(true);
                m_JumpTrigger2.SetActive(true);
            }
            else
            {
                m_JumpTrigger1.SetActive(false);
                m_JumpTrigger2.SetActive(false);
            }
        }
    }

    void LateUpdate()
    {
        if (startUp)
        {
            // Uses <= and >= so overshooting within one step still counts as arrival; the position
            // is not clamped to targetPos.
            if ((direction && transform.position.x <= targetPos) ||
                (!direction && transform.position.x >= targetPos))
            {

                // startUp is cleared only at the end of this frame.
                StartCoroutine("Stop");
                AudioController.Stop("conveyor_loop");
                AudioController.Play("conveyor_stop", transform.position);
            }
        }
    }

    IEnumerator Stop()
    {
        yield return new WaitForEndOfFrame();
        startUp = false;
        if (direction)
        {
            // Runs only after a trip to the left.
            Character chara = SceneController.Get().GetCharacterByID(1);
            if (chara.jumpCtrl)
                chara.jumpCtrl.JudgeVisible(1);
        }
    }
}
