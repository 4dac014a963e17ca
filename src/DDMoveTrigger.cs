/*
 * Trigger volume that walks character 2 toward `target` while that character's "Collider" is
 * inside it and `startUp` is set. It also runs a separate timer that queues three timed lines and
 * then times out. One instance is reachable through `Get`.
 */
using UnityEngine;

public class DDMoveTrigger : MonoBehaviour 
{
    public bool startUp;
    public Vector3 target;
    public bool canMove;
    public bool timeout;
    bool m_StartTime;
    public float curTime;
    float m_LastTime;
    DD_Character04 m_Cha;
    /// <summary>
    /// Holds the last instance to run `Awake`; `Get` returns null before any has.
    /// </summary>
    private static DDMoveTrigger m_Instance;

    public static DDMoveTrigger Get()
    {
        return m_Instance;
    }

    void Awake()
    {
        m_Instance = this;
    }

    void OnTriggerEnter(Collider other)
    {
        // Only a child collider named "Collider" on a character whose animation `globalID` is 2
        // toggles `canMove`.
        Character character = other.GetComponentInParent<Character>();

        if (character != null && character.ani.globalID == 2 && other.name == "Collider")
        {
            canMove = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        Character character = other.GetComponentInParent<Character>();

        if (character != null && character.ani.globalID == 2 && other.name == "Collider")
        {
            canMove = false;
        }
    }

    void Update()
    {
        if (startUp)
        {
            if (m_Cha == null)
            {
                m_Cha = SceneController.Get().GetCharacterByID(2) as DD_Character04;
            }

            if (m_Cha == null)
            {
                return;
            }

            // When the character is not player-controlled and its last move is finished, a walk to
            // `target` is issued, but only if character 1 is controllable. A move in progress
            // whose animation is no longer the walk state is stopped. Once the character is
            // controllable, the forced state is released and movement stops.
            if (canMove)
            {
                if (!m_Cha.canControl)
                {
                    if (m_Cha.CompleteMove())
                    {
                        if (SceneController.Get().GetCharacterByID(1).canControl)
                        {
                            m_Cha.MoveTo(target , target, new Vector3(m_Cha.walkSpeed, 0,0), false, false, true);
                            m_Cha.dontChangeState = true;
                            m_Cha.aniStateListener.ChangeToState(m_Cha.walkState, 0, true);
                        }
                    }
                    else if (m_Cha.aniStateListener.curState != m_Cha.walkState)
                    {
                        m_Cha.SetMove(false);
                    }
                }
                else
                {
                    m_Cha.dontChangeState = false;
                    m_Cha.SetMove(false);
                }
            }
        }

        if (m_StartTime)
        {
            if (!timeout)
            {
                // Keeping the previous time catches the frame where each mark is crossed, so each
                // line fires once. For example, 7.98 → 8.01 queues 40079 a single time. After 30 s
                // the timer resets and stops.
                m_LastTime = curTime;
                curTime += Time.deltaTime;

                if (m_LastTime <= 8 && curTime > 8)
                {
                    DialogueMgr.Get().AddDialogue(new Vector3(0, 0.8f, 0), 40079, false, 0, 0);
					AudioController.Play("Collector_talk", transform.position);
                }
                else if (m_LastTime <= 16 && curTime > 16)
                {
                    DialogueMgr.Get().AddDialogue(new Vector3(0, 0.6f, 0), 40080, false, 0, 0);
					AudioController.Play("Collector_talk", transform.position);
                }
                else if (m_LastTime <= 24 && curTime > 24)
                {
                    DialogueMgr.Get().AddDialogue(new Vector3(0, 0.1f, 0), 40081, false, 0, 0);
					AudioController.Play("Collector_talk", transform.position);
                }
                else if (curTime > 30)
                {
                    curTime = 0;
                    timeout = true;
                }
            }
        }
    }

    /// <summary>
    /// Restarts the dialogue timer whenever startup is set or cleared.
    /// </summary>
    public void SetStartUp(bool start)
    {
        startUp = start;
        m_StartTime = start;
        curTime = 0;
        timeout = false;
    }
}
