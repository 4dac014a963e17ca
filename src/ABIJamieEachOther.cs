/*
 * Flags the moment the controlled Jamie10 character presses the C button while the ABI10 character
 * is inside this object's trigger. Trigger enter and exit keep m_TriggerEnter in step with ABI10's
 * child named "Collider", and Update sets interactive once both conditions hold. A static instance
 * set in Awake and cleared on destroy lets other code reach it through Get.
 */
using UnityEngine;

public class ABIJamieEachOther : MonoBehaviour
{
    private static ABIJamieEachOther m_Instance;

    public bool interactive;

    private bool m_TriggerEnter;

    public static ABIJamieEachOther Get()
    {
        return m_Instance;
    }

    void Awake()
    {
        m_Instance = this;
    }

    void OnDestroy()
    {
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }

    void Update()
    {
        if (!m_TriggerEnter || !InputController.Get().Cbutton)
        {
            return;
        }
        Character cur = SceneController.Get().curCharacter;
        if (cur && cur.ani.globalID == ID.globalID_Jamie10 && cur.canControl)
        {
            interactive = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        Character cha = other.GetComponentInParent<Character>();
        if (cha && cha.ani.globalID == ID.globalID_ABI10 && other.name == "Collider")
        {
            m_TriggerEnter = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        Character cha = other.GetComponentInParent<Character>();
        if (cha && cha.ani.globalID == ID.globalID_ABI10 && other.name == "Collider")
        {
            m_TriggerEnter = false;
        }
    }
}
