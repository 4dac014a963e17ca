/*
 * Shows a pooled UI_Interactive button while the current character is inside this zone and allowed
 * to use it, and arbitrates with other hints by priority. m_ChaDic tracks which of characters 1,
 * 2, 20 and 30 are inside and permitted; trigger events, character switches caught in Update,
 * CompleteHint and OnDisable all drive it. A positive-priority hint that shows locks and hides the
 * each-other hint, both jump controllers and lower-priority item fields; when it hides, it calls
 * CompleteHint on them so they can reappear. Fields register with SceneController by ID in Awake
 * and unregister in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class InteractiveFieldTest : MonoBehaviour
{
    /// <summary>
    /// Key in SceneController's field registry, added in Awake and removed in OnDestroy.
    /// </summary>
    public int ID;
    public string desc;

    public Transform interactivePrefab;
    public string spriteName;
    /// <summary>
    /// Point and offset passed to SetData when the current character is 1; every other character
    /// gets the DD pair.
    /// </summary>
    public Transform ABIInteractivePoint;
    public Vector3 ABIPointOffset;
    public Transform DDInteractivePoint;
    public Vector3 DDPointOffset;
    /// <summary>
    /// Permission flags for characters 1, 2, 20 and 30 in that order; OnTriggerEnter marks presence
    /// only when the entering character's flag is set.
    /// </summary>
    public bool ABICanInteractive;
    public bool DDCanInteractive;
    public bool JamieCanInteractive;
    public bool HumanCanInteractive;
    public bool judgeFlip;
    public bool flip;
    /// <summary>
    /// When false, Start deactivates the object after Awake has already registered it.
    /// </summary>
    public bool InitOpen;
    public bool judgePos;
    public Vector3 spriteRotate;
    public UI_Interactive.Button button;

    /// <summary>
    /// Zero or less turns off arbitration; above zero, showing this hint suppresses the other hints
    /// and lower-priority item fields.
    /// </summary>
    public int priority;
    /// <summary>
    /// Item fields show nothing once hasTaken is set, and only item fields are suppressed or yield
    /// by priority.
    /// </summary>
    public bool whetherItem;

    public bool hasTaken;

    /// <summary>
    /// Set by another field's arbitration; while true, entering, exiting and character switches
    /// neither show nor hide this hint. CompleteHint clears it.
    /// </summary>
    public bool lockTrigger;

    /// <summary>
    /// Presence and permission per character; keys are fixed to 1, 2, 20 and 30 in Awake and looked
    /// up by globalID.
    /// </summary>
    private Dictionary<int, bool> m_ChaDic = new Dictionary<int, bool>();

    private PathologicalGames.SpawnPool m_Pool;

    /// <summary>
    /// Guards spawning and removal so each visible period has exactly one spawned button.
    /// </summary>
    public bool m_VisibleHint;
    private Transform m_Anchor;
    private Transform m_SpawnTrans;

    /// <summary>
    /// Character that was current at the last check; Update compares it with SceneController to
    /// detect a switch.
    /// </summary>
    private Character m_CurCharacter;
    /// <summary>
    /// Set at the end of Start, so the OnDisable triggered by SetActive(false) there skips its
    /// cleanup.
    /// </summary>
    private bool m_Init;
    
    private void Awake()
    {
        m_VisibleHint = false;

        // SceneController must exist before this Awake runs.
        m_CurCharacter = SceneController.Get().curCharacter;

        m_ChaDic.Add(1, false);
        m_ChaDic.Add(2, false);
        m_ChaDic.Add(20, false);
        m_ChaDic.Add(30, false);


        m_Anchor = transform.Find("Anchor");

        SceneController.Get().AddInteractiveFieldByID(ID, this);
    }

    private void Start()
    {
        m_Pool = PathologicalGames.PoolManager.Pools["Interactive"];

        if (!InitOpen)
        {
            gameObject.SetActive(false);
        }

        m_Init = true;
    }

    private void Update()
    {
        // Runs only on the frame the current character changes.
        if (SceneController.Get().curCharacter != m_CurCharacter)
        {
            m_CurCharacter = SceneController.Get().curCharacter;

            // The field is locked, or the new character is not inside or not permitted: hide, and
            // release the others only if this hint was really showing.
            if (lockTrigger || !m_ChaDic[m_CurCharacter.ani.globalID])
            {
                bool wasVisible = m_VisibleHint;
                DisableHint(false);
                // wasVisible keeps a field that was not showing from releasing hints it never
                // suppressed.
                if (!lockTrigger && wasVisible && priority > 0)
                {
                    if (InteractiveEachOtherField.Get())
                    {
                        InteractiveEachOtherField.Get().CompleteHint();
                    }
                    if (SceneController.Get().GetCharacterByID(1) && SceneController.Get().GetCharacterByID(1).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID(1).jumpCtrl.CompleteHint(1);
                    }
                    if (SceneController.Get().GetCharacterByID(2) && SceneController.Get().GetCharacterByID(2).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID(2).jumpCtrl.CompleteHint(2);
                    }
                    foreach (InteractiveFieldTest field in SceneController.Get().GetInteractiveFieldDic().Values)
                    {
                        if (field.priority < priority && field.whetherItem)
                        {
                            field.CompleteHint();
                        }
                    }
                }
            }
            else
            {
                // When already visible, the existing button is rebound to the new character's
                // point and offset instead of respawning.
                bool sucess = true;
                if (m_VisibleHint)
                {
                    //改变EButton
                    UI_Interactive script = m_SpawnTrans.GetComponent<UI_Interactive>();
                    if (SceneController.Get().curCharacter.ani.globalID == 1)
                        script.SetData(this, button, spriteName, m_Anchor, ABIInteractivePoint, judgeFlip, flip, judgePos, spriteRotate, ABIPointOffset);
                    else
                        script.SetData(this, button, spriteName, m_Anchor, DDInteractivePoint, judgeFlip, flip, judgePos, spriteRotate, DDPointOffset);
                }
                else
                {
                    sucess = EnableHint();
                }

                // The suppression that follows is repeated in OnTriggerEnter and CompleteHint:
                // lower-priority item fields are locked and removed immediately; e.g. item fields
                // at priorities 1 and 2 both holding the character, the 2 locks the 1.
                if (sucess && priority > 0)
                {
                    if (InteractiveEachOtherField.Get())
                    {
                        InteractiveEachOtherField.Get().lockTrigger = true;

                        InteractiveEachOtherField.Get().DisableHint(false);
                    }
                    if (SceneController.Get().GetCharacterByID(1).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID(1).jumpCtrl.lockTrigger = true;

                        SceneController.Get().GetCharacterByID(1).jumpCtrl.DisableHint(false);
                    }
                    if (SceneController.Get().GetCharacterByID(2).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID(2).jumpCtrl.lockTrigger = true;

                        SceneController.Get().GetCharacterByID(2).jumpCtrl.DisableHint(false);
                    }
                    Dictionary<int, InteractiveFieldTest> dic = SceneController.Get().GetInteractiveFieldDic();
                    foreach (InteractiveFieldTest field in dic.Values)
                    {
                        if (field.priority < priority && field.whetherItem)
                        {
                            field.lockTrigger = true;

                            field.DisableHintImmediately();
                        }
                        else if (field.priority > priority && field.m_ChaDic[m_CurCharacter.ani.globalID] && whetherItem)
                        {
                            // whetherItem is this field's own flag, so only an item field yields,
                            // locking itself when a higher-priority field also has the current
                            // character inside.
                            lockTrigger = true;

                            DisableHintImmediately();
                        }
                    }
                }
            }
        }
    }



    /// <summary>
    /// Presence is recorded only for a permitted character, otherwise its entry is unchanged; the
    /// hint shows only when the entering character is the current one.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Character cha = other.GetComponentInParent<Character>();
        if (cha != null && other.name == "Collider")
        {
            if ((cha.ani.globalID == 1 && ABICanInteractive) || (cha.ani.globalID == 2 && DDCanInteractive) || (cha.ani.globalID == 20 && JamieCanInteractive) || (cha.ani.globalID == 30 && HumanCanInteractive))
            {
                m_ChaDic[cha.ani.globalID] = true;
            }

            if (!lockTrigger && cha == SceneController.Get().curCharacter && m_ChaDic[cha.ani.globalID])
            {
                bool sucess = EnableHint();

                if (sucess && priority > 0)
                {
                    if (InteractiveEachOtherField.Get())
                    {
                        InteractiveEachOtherField.Get().lockTrigger = true;

                        InteractiveEachOtherField.Get().DisableHint(false);
                    }
                    if (SceneController.Get().GetCharacterByID(1).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID(1).jumpCtrl.lockTrigger = true;

                        SceneController.Get().GetCharacterByID(1).jumpCtrl.DisableHint(false);
                    }
                    if (SceneController.Get().GetCharacterByID(2).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID(2).jumpCtrl.lockTrigger = true;

                        SceneController.Get().GetCharacterByID(2).jumpCtrl.DisableHint(false);
                    }
                    Dictionary<int, InteractiveFieldTest> dic = SceneController.Get().GetInteractiveFieldDic();
                    foreach (InteractiveFieldTest field in dic.Values)
                    {
                        if (field.priority < priority && field.whetherItem)
                        {
                            field.lockTrigger = true;

                            field.DisableHintImmediately();
                        }
                        else if (field.priority > priority && m_CurCharacter != null && field.m_ChaDic[m_CurCharacter.ani.globalID] && whetherItem)
                        {
                            lockTrigger = true;

                            DisableHintImmediately();
                        }
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        Character cha = other.GetComponentInParent<Character>();
        if (cha != null && other.name == "Collider")
        {
            // Exit clears presence whether or not the character was permitted.
            m_ChaDic[cha.ani.globalID] = false;

            // Hiding and releasing others happen only when the leaving character is current and
            // the field is unlocked.
            if (!lockTrigger && cha == SceneController.Get().curCharacter)
            {
                DisableHint(false);
                if (priority > 0)
                {
                    if (InteractiveEachOtherField.Get())
                    {
                        InteractiveEachOtherField.Get().CompleteHint();
                    }
                    if (SceneController.Get().GetCharacterByID(1).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID(1).jumpCtrl.CompleteHint(1);
                    }
                    if (SceneController.Get().GetCharacterByID(2).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID(2).jumpCtrl.CompleteHint(2);
                    }
                    Dictionary<int, InteractiveFieldTest> dic = SceneController.Get().GetInteractiveFieldDic();
                    foreach (InteractiveFieldTest field in dic.Values)
                    {
                        if (field.priority < priority && field.whetherItem)
                        {
                            field.CompleteHint();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears all presence so a re-enabled field starts empty, then hides via RemoveImmediately and
    /// releases the others unless locked.
    /// </summary>
    private void OnDisable()
    {
        if (m_Init)
        {
            m_ChaDic[1] = false;
            m_ChaDic[2] = false;
            m_ChaDic[20] = false;
            m_ChaDic[30] = false;

            if (!lockTrigger)
            {
                DisableHintImmediately();
                if (priority > 0)
                {
                    if (InteractiveEachOtherField.Get())
                    {
                        InteractiveEachOtherField.Get().CompleteHint();
                    }
                    if (SceneController.Get().GetCharacterByID(1) && SceneController.Get().GetCharacterByID(1).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID(1).jumpCtrl.CompleteHint(1);
                    }
                    if (SceneController.Get().GetCharacterByID(2) && SceneController.Get().GetCharacterByID(2).jumpCtrl)
                    {
                        SceneController.Get().GetCharacterByID(2).jumpCtrl.CompleteHint(2);
                    }
                    Dictionary<int, InteractiveFieldTest> dic = SceneController.Get().GetInteractiveFieldDic();
                    foreach (InteractiveFieldTest field in dic.Values)
                    {
                        if (field.priority < priority && field.whetherItem)
                        {
                            field.CompleteHint();
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Returns false only for a taken item; when already visible it returns true without rebinding
    /// the button.
    /// </summary>
    private bool EnableHint()
    {
        if (!m_VisibleHint)
        {
            if (whetherItem && hasTaken)
            {
                return false;
            }

            m_VisibleHint = true;

            m_SpawnTrans = m_Pool.Spawn(interactivePrefab);
            UI_Interactive script = m_SpawnTrans.GetComponent<UI_Interactive>();
            if (SceneController.Get().curCharacter.ani.globalID == 1)
                script.SetData(this, button, spriteName, m_Anchor, ABIInteractivePoint, judgeFlip, flip, judgePos, spriteRotate, ABIPointOffset);
            else
                script.SetData(this, button, spriteName, m_Anchor, DDInteractivePoint, judgeFlip, flip, judgePos, spriteRotate, DDPointOffset);
        }

        return true;
    }

    /// <summary>
    /// Called by a higher-priority field when it hides: unlocks this one and shows it again if the
    /// object is active and the current character is inside and permitted, then reruns the
    /// suppression.
    /// </summary>
    public void CompleteHint()
    {
        lockTrigger = false;

        if (gameObject.activeSelf && SceneController.Get().curCharacter && m_ChaDic[SceneController.Get().curCharacter.ani.globalID])
        {
            bool sucess = EnableHint();

            if (sucess && priority > 0)
            {
                if (InteractiveEachOtherField.Get())
                {
                    InteractiveEachOtherField.Get().lockTrigger = true;

                    InteractiveEachOtherField.Get().DisableHint(false);
                }
                if (SceneController.Get().GetCharacterByID(1).jumpCtrl)
                {
                    SceneController.Get().GetCharacterByID(1).jumpCtrl.lockTrigger = true;

                    SceneController.Get().GetCharacterByID(1).jumpCtrl.DisableHint(false);
                }
                if (SceneController.Get().GetCharacterByID(2).jumpCtrl)
                {
                    SceneController.Get().GetCharacterByID(2).jumpCtrl.lockTrigger = true;

                    SceneController.Get().GetCharacterByID(2).jumpCtrl.DisableHint(false);
                }
                Dictionary<int, InteractiveFieldTest> dic = SceneController.Get().GetInteractiveFieldDic();
                foreach (InteractiveFieldTest field in dic.Values)
                {
                    if (field.priority < priority && field.whetherItem)
                    {
                        field.lockTrigger = true;

                        field.DisableHintImmediately();
                    }
                    else if (field.priority > priority && m_CurCharacter != null && field.m_ChaDic[m_CurCharacter.ani.globalID] && whetherItem)
                    {
                        lockTrigger = true;

                        DisableHintImmediately();
                    }
                }
            }
        }
    }

    public void OnDestroy()
    {
        SceneController.Get().RemoveInteractiveFieldByID(ID);
    }

    /// <summary>
    /// The flag is cleared even when the spawned button is gone, so a later EnableHint can spawn
    /// again.
    /// </summary>
    public void DisableHint(bool resetEButton)
    {
        if (m_VisibleHint)
        {
            m_VisibleHint = false;

            if (m_SpawnTrans && m_SpawnTrans.GetComponent<UI_Interactive>())
            {
                m_SpawnTrans.GetComponent<UI_Interactive>().Remove(resetEButton);
            }
        }
    }

    /// <summary>
    /// Same as DisableHint but removes the button with RemoveImmediately; used when another field
    /// takes over and in OnDisable.
    /// </summary>
    private void DisableHintImmediately()
    {
        if (m_VisibleHint)
        {
            m_VisibleHint = false;

            if (m_SpawnTrans && m_SpawnTrans.GetComponent<UI_Interactive>())
            {
                m_SpawnTrans.GetComponent<UI_Interactive>().RemoveImmediately();
            }
        }
    }


	/// <summary>
	/// isABI selects the flag for character 1, otherwise character 2. Disabling also clears
	/// presence, so the character must re-enter once allowed again; an already visible hint stays
	/// shown. With the default argument the call disables.
	/// </summary>
	public void SetCharacterCanInteractive(bool isABI, bool enable = false) {
        if (isABI)
        {
            ABICanInteractive = enable;
            if (!enable)
            {
                m_ChaDic[1] = enable;
            }
        }
        else
        {
            DDCanInteractive = enable;
            if (!enable)
            {
                m_ChaDic[2] = enable;
            }
        }
    }
}
