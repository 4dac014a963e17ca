/*
 * Trigger volume that decides when IntroductionController shows, refreshes or dismisses a hint,
 * depending on triggerID. A character is tracked only when the entering collider is named
 * "Collider". It matches if its ani.globalID equals objectID, or, when objectID is -1, if it is
 * the controlled character. On entry a match shows the hint at once, after a delay, or sets
 * m_TriggerEnter. Update then polls input while that flag is set, dismissing the hint and
 * deactivating the trigger, and for id 8 rechecks whenever the controlled character changes. The
 * exit handler clears the flag and fades the hint out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IntroductionTrigger : MonoBehaviour {
    /// <summary>
    /// Selects the branch taken in every handler and is passed unchanged to SetData as the hint id.
    /// </summary>
    public int triggerID;
    /// <summary>
    /// -1 means the character under control at the time; any other value is the ani.globalID a
    /// character must have.
    /// </summary>
    public int objectID;
    public Transform followTrans;
    /// <summary>
    /// Euler angles, used only for id 8 and converted with Quaternion.Euler when that hint is
    /// shown.
    /// </summary>
    public Vector3 direction;
    public Vector3 offset;
    /// <summary>
    /// Set when a matching character enters, read by Update to poll input, and cleared on exit.
    /// </summary>
    private bool m_TriggerEnter;

    List<Character> m_CharacterList;
    Character m_CurCharacter;

    void Start()
    {
        m_CurCharacter = null;
        m_CharacterList = new List<Character>();
    }

	void OnTriggerEnter(Collider other)
    {
        Character character = other.GetComponentInParent<Character>();
        if (character != null && other.name == "Collider")
        {
            if (!m_CharacterList.Contains(character))
                m_CharacterList.Add(character);
            // && binds tighter than ||, so this reads as (fixed objectID matches) or (objectID is
            // -1 and this is the controlled character).
            if (objectID != -1 && character.ani.globalID == objectID ||
                objectID == -1 && character.ani.globalID == SceneController.Get().curCharacter.ani.globalID)
            {
                switch (triggerID)
                {
                    case 1:
                        if (!IntroductionController.Get().hasMove)
                        {
                            // Hint 1 waits two seconds, and Trigger skips it if the player has
                            // moved meanwhile.
                            StartCoroutine(Trigger(1));
                        }
                        else
                        {
                            gameObject.SetActive(false);
                        }
                        break;
                    case 2:
                    case 3:
                    case 4:
                        // Interaction hints appear only when the entering character is not holding
                        // an object.
                        if (!character.WhetherHoldObject())
                        {
                            m_TriggerEnter = true;
                            IntroductionController.Get().SetData(triggerID, objectID, followTrans, Quaternion.identity, offset);
                        }
                        break;
                    case 5:
                    case 6:
                        if (!IntroductionController.Get().hasJump)
                        {
                            // The flag stops repeated entries from showing the hint again; the
                            // hint is anchored to character 1 and DisableTrigger hides it after
                            // three seconds.
                            if (!m_TriggerEnter)
                            {
                                m_TriggerEnter = true;
                                IntroductionController.Get().SetData(triggerID, objectID, SceneController.Get().GetCharacterByID(1).transform, Quaternion.identity, offset);
                                StartCoroutine(DisableTrigger());
                            }
                        }
                        else
                        {
                            gameObject.SetActive(false);
                        }
                        break;
                    // Id 8 only sets the flag here; Update calls SetData every frame while it is
                    // set.
                    case 8:
                        m_TriggerEnter = true;
                        break;
                    default:
                        break;
                }
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        Character character = other.GetComponentInParent<Character>();
        if (character != null && other.name == "Collider")
        {
            if (m_CharacterList.Contains(character))
                m_CharacterList.Remove(character);
            // The fixed-id case compares against the controller's triggerObjectID, the object of
            // the hint currently shown, rather than this trigger's own objectID.
            if (objectID != -1 && character.ani.globalID == IntroductionController.Get().triggerObjectID ||
                objectID == -1 && character.ani.globalID == SceneController.Get().curCharacter.ani.globalID)
            {
                switch (triggerID)
                {
                    case 1:
                        gameObject.SetActive(false);
                        break;
                    case 2:
                    case 3:
                    case 4:
                        m_TriggerEnter = false;
                        break;
                    case 5:
                    case 8:
                        m_TriggerEnter = false;
                        break;
                    // Id 6 returns before Exit, so leaving does not fade that hint; DisableTrigger
                    // fades it instead.
                    case 6:
                        return;
                    default:
                        break;
                }
                // Reached for every id except 6, including id 1, which has just deactivated this
                // object.
                IntroductionController.Get().Exit();
            }
        }
    }

    /// <summary>
    /// Checks hasMove again after the delay, so a player who moved during the wait never sees hint
    /// 1.
    /// </summary>
    IEnumerator Trigger(int triggerID)
    {
        yield return new WaitForSeconds(2.0f);
        switch (triggerID)
        {
            case 1:
                if (!IntroductionController.Get().hasMove)
                    IntroductionController.Get().SetData(triggerID, objectID, followTrans, Quaternion.identity, offset);
                else
                    gameObject.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Deactivating the GameObject at the end also stops the other coroutines running on this
    /// trigger.
    /// </summary>
    IEnumerator DisableTrigger()
    {
        yield return new WaitForSeconds(3.0f);
        IntroductionController.Get().Exit();
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (triggerID == 8)
        {
            // Acts only when the controlled character changes: the flag is set if the new
            // character is inside the volume and matches, otherwise the hint is hidden.
            if (SceneController.Get().curCharacter != m_CurCharacter)
            {
                m_CurCharacter = SceneController.Get().curCharacter;
                if (m_CharacterList.Contains(m_CurCharacter) &&
                    (objectID == -1 || (objectID != -1 && m_CurCharacter.ani.globalID == IntroductionController.Get().triggerObjectID)))
                {
                    m_TriggerEnter = true;
                }
                else
                {
                    IntroductionController.Get().Exit();
                    m_TriggerEnter = false;
                }
            }
        }
        if (m_TriggerEnter)
        {
            if (triggerID == 2 || triggerID == 3 || triggerID == 4)
            {
                if (InputController.Get().Ebutton)
                {
                    IntroductionController.Get().Exit();
                    gameObject.SetActive(false);
                }
            }
            // Hint 5 depends on scene trigger 3 reporting a connected object named "Trigger1" and
            // on character 1 holding nothing; y equal to 0 shows the hint every frame, positive y
            // dismisses it and deactivates the trigger, and negative y leaves it as it is.
            if (triggerID == 5 && SceneController.Get().GetTriggerByID(3).GetConnetObjectByName("Trigger1"))
            {
                if (!SceneController.Get().GetCharacterByID(1).WhetherHoldObject())
                {
                    if (InputController.Get().y == 0.0f)
                    {
                        IntroductionController.Get().SetData(triggerID, objectID, followTrans, Quaternion.identity, offset);
                    }
                    else if (InputController.Get().y > 0.0f)
                    {
                        IntroductionController.Get().Exit();
                        gameObject.SetActive(false);
                    }
                }
                else
                {
                    IntroductionController.Get().Exit();
                }
            }
            if (triggerID == 8)
            {
                // Runs every frame while the flag is set, so the hint is reactivated and its
                // fade-in replayed each frame.
                IntroductionController.Get().SetData(triggerID, objectID, followTrans, Quaternion.Euler(direction), offset);
            }
        }
    }
}
