/*
 * Marks a trigger volume that scene logic queries by triggerID. Awake registers it with
 * SceneController and optionally adds a SceneTriggerStay helper. Enter and exit events keep two
 * contact lists: skeleton objects by globalID and other objects by GameObject name. For
 * interactive triggers they also set or clear the character's curOverlayTrigger. Disabling the
 * trigger clears both lists and the overlay links of characters 1 and 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneTrigger : MonoBehaviour
{
    public int triggerID;
    public bool initOpen;
    public bool disableWhenExit;
    public bool canInteractive;
    [HideInInspector]
    public bool hasInteractive;
    private SceneTriggerStay m_TriggerStay;
    private List<int> m_ConnectObjectIDList = new List<int>();
    private List<string> m_ConnetObjectList = new List<string>();

    private void Awake()
    {
        // Registration happens before the object may deactivate itself, so SetTriggerByID can
        // later open an initially closed trigger. GetTriggerByID returns null while it is closed.
        SceneController.Get().AddTriggerByID(this);
        if (canInteractive)
        {
            m_TriggerStay = gameObject.AddComponent<SceneTriggerStay>();
            m_TriggerStay.trigger = this;
        }
        if (!initOpen)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        SceneController.Get().RemoveTriggerByID(this.triggerID);
    }
    private void OnDisable()
    {
        // Only characters registered under IDs 1 and 2 are checked, so no character is left
        // pointing at a disabled trigger.
        Character ch = SceneController.Get().GetCharacterByID(1);
        if (ch && ch.curOverlayTrigger == this)
        {
            ch.curOverlayTrigger = null;
        }
        ch = SceneController.Get().GetCharacterByID(2);
        if (ch && ch.curOverlayTrigger == this)
        {
            ch.curOverlayTrigger = null;
        }
        RemoveConnetObjectAll();
    }

	protected virtual void OnTriggerEnter(Collider other)
	{
        SkeletonAnimation ani = other.GetComponentInParent<SkeletonAnimation>();
        // Only a child collider named "Collider" under a SkeletonAnimation counts as a skeleton
        // contact; every other collider is tracked by its GameObject name.
        if (ani != null && other.name == "Collider")
        {
            if (!m_ConnectObjectIDList.Contains(ani.globalID))
            {
                m_ConnectObjectIDList.Add(ani.globalID);
            }
            Character ch = ani.GetComponent<Character>();
            if (ch != null && canInteractive)
            {
                ch.curOverlayTrigger = this;
            }
        }
        else
        {
            // Contacts are keyed by name, so two objects with the same name count as one, and the
            // first of them to exit removes the entry.
            if (!m_ConnetObjectList.Contains(other.gameObject.name))
            {
                m_ConnetObjectList.Add(other.gameObject.name);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        SkeletonAnimation ani = other.GetComponentInParent<SkeletonAnimation>();
        if (ani != null && other.name == "Collider")
        {
            if (m_ConnectObjectIDList.Contains(ani.globalID))
            {
                m_ConnectObjectIDList.Remove(ani.globalID);
            }
            Character ch = ani.GetComponent<Character>();
            if (ch != null && canInteractive && ch.curOverlayTrigger == this)
            {
                ch.curOverlayTrigger = null;
            }
        }
        else
        {
            if (m_ConnetObjectList.Contains(other.gameObject.name))
            {
                m_ConnetObjectList.Remove(other.gameObject.name);
            }
        }
        // Deactivating here also runs OnDisable, which clears both contact lists.
        if (disableWhenExit)
        {
            gameObject.SetActive(false);
        }
        hasInteractive = false;
    }

    public bool GetConnetObjectByID(int objectID)
    {
        return m_ConnectObjectIDList.Contains(objectID);
    }

    public void RemoveConnetObjectByID(int objectID)
    {
        if (m_ConnectObjectIDList.Contains(objectID))
        {
            m_ConnectObjectIDList.Remove(objectID);
        }
    }

    public bool GetConnetObjectByName(string objectName)
    {
        return m_ConnetObjectList.Contains(objectName);
    }

    public void RemoveConnetObjectAll()
    {
        m_ConnectObjectIDList.Clear();
        m_ConnetObjectList.Clear();
    }
}
