/*
 * Shows every listed object when ABI's trigger enters this volume and hides them all when it
 * leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActiveField : MonoBehaviour
{
    /// <summary>
    /// Every exit by an ABI trigger hides all of these, whatever other colliders are still inside.
    /// </summary>
    public List<Transform> tfs;

    void OnTriggerEnter(Collider other)
    {
        SceneTrigger st = other.GetComponent<SceneTrigger>();
        if (st && st.triggerID == ID.triggerID_ABI)
        {
            for (int i = 0; i < tfs.Count; i++)
            {
                tfs[i].gameObject.SetActive(true);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        SceneTrigger st = other.GetComponent<SceneTrigger>();
        if (st && st.triggerID == ID.triggerID_ABI)
        {
            for (int i = 0; i < tfs.Count; i++)
            {
                tfs[i].gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
