/*
 * Holds scene-wide game state in a lazily created singleton that is not a Unity component. Scene
 * objects register themselves by integer ID: skeleton animations, characters, triggers,
 * interactive fields and jump fields. Other code then looks them up, toggles them or drives
 * animations through them. It also tracks completed task IDs, the chosen language stored in
 * PlayerPrefs, and flags for the current scene. Clear empties every registry and the task list but
 * keeps the language and the public flags.
 */
using UnityEngine;
using System.Collections.Generic;
public class SceneController
{
    public enum ActorType
    {
        ABI = 1,
        DD = 2
    }
    public enum LanguageType
    {
        Chinese = 0,
        Spain = 2,
        Korean = 4,
        English = 5,
        TaiWan = 7,
        Cantonese_China = 9,
        Cantonese_Hongkong = 10,
        Spain1 = 11,
        Singapore = 12
    }
    public enum SkeletonType
    {
        FUNNY_LIFT = 14
    }
    /// <summary>
    /// Resolved on first read, with -1 meaning not yet loaded. A saved PlayerPrefs value wins;
    /// otherwise the device language is mapped to a number, and that number is saved so later
    /// sessions reuse it.
    /// </summary>
    public int language
    {
        get
        {
            if (m_Language == -1)
            {
                if (PlayerPrefs.HasKey("Language"))
                {
                    m_Language = PlayerPrefs.GetInt("Language");
                }
                else
                {
		            switch (Application.systemLanguage)
		            {
		                case SystemLanguage.ChineseSimplified:
		                case SystemLanguage.Chinese:
		                    m_Language = 0;
		                    break;
		                case SystemLanguage.French:
		                    m_Language = 1;
		                    break;
		                case SystemLanguage.Spanish:
		                    m_Language = 2;
		                    break;
		                case SystemLanguage.Portuguese:
		                    m_Language = 3;
		                    break;
		                case SystemLanguage.Korean:
		                    m_Language = 4;
		                    break;
		                case SystemLanguage.English:
		                    m_Language = 5;
		                    break;
		                case SystemLanguage.German:
		                    m_Language = 6;
		                    break;
		                case SystemLanguage.ChineseTraditional:
		                    m_Language = 7;
		                    break;
		                case SystemLanguage.Japanese:
		                    m_Language = 8;
		                    break;
		                // Any device language not listed falls back to 5, the same value as
		                // English.
		                default:
		                    m_Language = 5;
		                    break;
		            }
                    PlayerPrefs.SetInt("Language", m_Language);
                    PlayerPrefs.Save();
                }
            }
            return m_Language;
        }
        set
        {
            // Caches the value and writes it to PlayerPrefs at once, so it outlives the session.
            m_Language = value;
            PlayerPrefs.SetInt("Language", value);
            PlayerPrefs.Save();
        }
    }
    private static SceneController m_Instance;
    public bool canChangeCharacter;
	public Character curCharacter;
    public bool clickNext;
    public bool startGame;
    public int sceneID;
	public string jumpToSceneName;
    public bool inTheRoom;
    public bool selectHuman;
    /// <summary>
    /// Compared by PlayAudioBySkeleton against each component's section list to allow or block
    /// audio.
    /// </summary>
    public int soundSection;
    /// <summary>
    /// -1 means no interaction restriction; JudgeInteractiveByID then accepts any ID.
    /// </summary>
    public int interactiveID = -1;
    private List<int> m_TaskCompleteList = new List<int>();
    private Dictionary<int, SkeletonAnimation> m_AnimationDic = new Dictionary<int, SkeletonAnimation>();
    private Dictionary<int, Character> m_CharacterDic = new Dictionary<int, Character>();
    private Dictionary<int, SceneTrigger> m_TriggerDic = new Dictionary<int, SceneTrigger>();
    private Dictionary<int, InteractiveFieldTest> m_InteractiveFieldDic = new Dictionary<int, InteractiveFieldTest>();
    private Dictionary<int, JumpFieldTest> m_JumpFieldDic = new Dictionary<int, JumpFieldTest>();

    private int m_Language = -1;

    public static SceneController Get()
    {
        if (m_Instance == null)
        {
            m_Instance = new SceneController();
        }

        return m_Instance;
    }
    /// <summary>
    /// Returns true only when the stored state actually changed. Example: on an empty list,
    /// SetTaskComplete(3) adds 3 and returns true, a second call returns false, and
    /// SetTaskComplete(3, false) removes 3 and returns true.
    /// </summary>
    public bool SetTaskComplete(int taskID, bool complete = true)
    {
        if (complete)
        {
            if (m_TaskCompleteList.Contains(taskID))
            {
                return false;
            }
                m_TaskCompleteList.Add(taskID);
                return true;
        }

        if (m_TaskCompleteList.Contains(taskID))
        {
            m_TaskCompleteList.Remove(taskID);
            return true;
        }
        return false;
    }
    
    public bool GetTaskComplete(int taskID)
    {
        return m_TaskCompleteList.Contains(taskID);
    }

    public void AddAnimationDic(SkeletonAnimation ani)
    {
        // An animation whose globalID is 0 is never registered, so ID-based calls cannot reach it.
        if (ani.globalID != 0)
        {
            if (m_AnimationDic.ContainsKey(ani.globalID))
            {
                // On a duplicate ID the first registered animation is kept; the newcomer is only
                // logged.
                Debug.LogWarning("You have already sign a skeletonAnimation which ID = " + ani.globalID + " Name = " + ani.name + "Name = " + m_AnimationDic[ani.globalID].name);
            }
            else
            {
                m_AnimationDic.Add(ani.globalID, ani);
            }
        }
    }
    public void RemoveAnimationDic(int objectID)
    {
        if (m_AnimationDic.ContainsKey(objectID))
        {
            m_AnimationDic.Remove(objectID);
        }
    }
	/// <summary>
	/// Resets the registries, the task list and interactiveID; the language, sceneID and other
	/// public flags are left as they are.
	/// </summary>
	public void Clear()
	{
		m_AnimationDic.Clear();
		m_TaskCompleteList.Clear();
		m_CharacterDic.Clear();
		m_TriggerDic.Clear();
		m_InteractiveFieldDic.Clear();
		m_JumpFieldDic.Clear();
        interactiveID = -1;
	}
    public void AddCharacterDic(int objectID, Character cha)
    {
        if (m_CharacterDic.ContainsKey(objectID))
        {
            Debug.LogWarning("You have already sign a character which ID = " + objectID);
        }
        else
        {
            m_CharacterDic.Add(objectID, cha);
        }
    }
    public Character GetCharacterByID(int objectID)
    {
        if (m_CharacterDic.ContainsKey(objectID))
        {
            return m_CharacterDic[objectID];
        }
        return null;
    }
    public SkeletonAnimation GetSkeletonAnimationByID(int objectID)
    {
        if (m_AnimationDic.ContainsKey(objectID))
        {
            return m_AnimationDic[objectID];
        }
        return null;
    }
    public void AddTriggerByID(SceneTrigger trigger)
    {
        if (m_TriggerDic.ContainsKey(trigger.triggerID))
        {
            Debug.LogWarning("You have already sign a trigger which ID = " + trigger.triggerID + " triggerName = " + trigger.gameObject.name);
        }
        else
        {
            m_TriggerDic.Add(trigger.triggerID, trigger);
        }
    }
    public void RemoveTriggerByID(int triggerID)
    {
        if (m_TriggerDic.ContainsKey(triggerID))
        {
            m_TriggerDic.Remove(triggerID);
        }
    }
    public void SetTriggerByID(int triggerID,bool open)
    {
        if (m_TriggerDic.ContainsKey(triggerID))
        {
            m_TriggerDic[triggerID].gameObject.SetActive(open);
        }
    }
    public SceneTrigger GetTriggerByID(int triggerID)
    {
        // A registered trigger whose GameObject is inactive is reported as null, the same as an
        // unknown ID.
        if (m_TriggerDic.ContainsKey(triggerID) && m_TriggerDic[triggerID].gameObject.activeSelf)
        {
            return m_TriggerDic[triggerID];
        }
        return null;
    }
    /// <summary>
    /// Does nothing for an unregistered objectID. fixTime true restarts the animation from the
    /// beginning; false leaves an animation of the same name already running on the track
    /// untouched.
    /// </summary>
    public void PlayAnimation(int objectID,string animationName,bool run = false,bool fixTime = true,float timeScale = 1,int trackIndex = 0)
    {
        if (m_AnimationDic.ContainsKey(objectID))
        {
            // For a hidden object the animation is set and Update(0) applies the pose before the
            // object is activated, so it does not appear in its previous pose.
            if (!m_AnimationDic[objectID].gameObject.activeSelf)
            {
                m_AnimationDic[objectID].state.SetAnimation(trackIndex, animationName, run);
                m_AnimationDic[objectID].Update(0);
                m_AnimationDic[objectID].gameObject.SetActive(true);
            }
            m_AnimationDic[objectID].state.TimeScale = timeScale;
            if (fixTime)
            {

                m_AnimationDic[objectID].state.SetAnimation(trackIndex, animationName, run);
            }
            else
            {
                // Sets the animation when the track is empty or holds a different animation; a
                // running animation of the same name keeps playing and is not restarted.
                if (m_AnimationDic[objectID].state.GetCurrent(trackIndex) == null || (m_AnimationDic[objectID].state.GetCurrent(trackIndex) != null && m_AnimationDic[objectID].state.GetCurrent(trackIndex).Animation.Name != animationName))
                {
                    m_AnimationDic[objectID].state.SetAnimation(trackIndex, animationName, run);

                }
                
            }
            // The listener, if present, records the requested name as the current state and moves
            // the old one to lastState, whether or not the track was changed above.
            if (m_AnimationDic[objectID].stateListener != null)
            {
                m_AnimationDic[objectID].stateListener.lastState = m_AnimationDic[objectID].stateListener.curState;
                m_AnimationDic[objectID].stateListener.curState = (animationName);
            }
        }
    }
    /// <summary>
    /// Activates the object and clears only track 0; animations on other tracks keep playing.
    /// </summary>
    public void StopAnimation(int objectID)
    {
        if (m_AnimationDic.ContainsKey(objectID))
        {
            m_AnimationDic[objectID].gameObject.SetActive(true);
            m_AnimationDic[objectID].state.ClearTrack(0);
            if (m_AnimationDic[objectID].stateListener != null)
            {
                m_AnimationDic[objectID].stateListener.lastState = m_AnimationDic[objectID].stateListener.curState;
                m_AnimationDic[objectID].stateListener.curState = (string.Empty);
            }
        }
    }
    /// <summary>
    /// True when the listener's current state is non-empty and either track 0 is empty or the
    /// current state differs from animationName. False when the object is unregistered, has no
    /// listener, or its state is empty (for example after StopAnimation).
    /// </summary>
    public bool CompleteAnimation(int objectID,string animationName)
    {
        if (m_AnimationDic.ContainsKey(objectID) && m_AnimationDic[objectID].stateListener != null && !string.IsNullOrEmpty(m_AnimationDic[objectID].stateListener.curState))
        {
            if (m_AnimationDic[objectID].state.GetCurrent(0) != null)
            {
                return (m_AnimationDic[objectID].stateListener.curState != animationName);
            }
            else
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// True only for a registered object whose track 0 has no current entry.
    /// </summary>
    public bool DefaultAnimation(int objectID)
    {
        if (m_AnimationDic.ContainsKey(objectID))
        {
            if (m_AnimationDic[objectID].state.GetCurrent(0) == null)
            {
                return true;
            }
        }
        return false;
    }
    public void AddInteractiveFieldByID(int id, InteractiveFieldTest interactiveField)
    {
        if (m_InteractiveFieldDic.ContainsKey(id))
        {
            Debug.Log("There is already have interactivefield id = " + id);
        }
        else
        {
            m_InteractiveFieldDic.Add(id, interactiveField);
        }
    }
    public void RemoveInteractiveFieldByID(int id)
    {
        if (m_InteractiveFieldDic.ContainsKey(id))
        {
            m_InteractiveFieldDic.Remove(id);
        }
    }
    public InteractiveFieldTest GetInteractiveFieldByID(int id)
    {
        if (m_InteractiveFieldDic.ContainsKey(id))
        {
            return m_InteractiveFieldDic[id];
        }
        return null;
    }
    public void SetInteractiveFieldByID(int id,bool flag)
    {
        if (m_InteractiveFieldDic.ContainsKey(id))
        {
             m_InteractiveFieldDic[id].gameObject.SetActive(flag);
        }
    }
    /// <summary>
    /// Returns the registry itself, not a copy, so changes by callers alter the registered fields.
    /// </summary>
    public Dictionary<int,InteractiveFieldTest> GetInteractiveFieldDic()
    {
        return m_InteractiveFieldDic;
    }
    public void AddJumpFieldByID(int id, JumpFieldTest jumpField)
    {
        if (m_JumpFieldDic.ContainsKey(id))
        {
            Debug.Log("There is already have jumpfield id = " + id);
        }
        else
        {
            m_JumpFieldDic.Add(id, jumpField);
        }
    }

    public JumpFieldTest IntheJumpField(int characterID,bool flip)
    {
        // Takes a snapshot of the registered fields and returns the first one whose chaDic entry
        // for the character is true and whose flip matches; null when none matches.
        List<JumpFieldTest> jumpDic = new List<JumpFieldTest>(m_JumpFieldDic.Values);
        for (int i = 0, count = jumpDic.Count; i < count;++i )
        {
            if (jumpDic[i].chaDic[characterID] && jumpDic[i].flip == flip)
                return jumpDic[i];
        }
        return null;
    }

    public void SetJumpFieldByID(int id, bool open)
    {
        if (m_JumpFieldDic.ContainsKey(id))
        {
            m_JumpFieldDic[id].gameObject.SetActive(open);
        }
    }
    /// <summary>
    /// True if interactiveID equals any given ID, or if it is -1. Example: with interactiveID 5,
    /// the IDs (3, 5) give true and (3) gives false; with -1, even an empty list gives true.
    /// </summary>
    public bool JudgeInteractiveByID(params int[] id)
    {
        bool result = false;
        for (int i = 0, count = id.Length; i < count; ++i)
        {
            result |= interactiveID == id[i];
        }
        return result || interactiveID == -1;
    }
}
