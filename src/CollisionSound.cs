/*
 * Plays an impact sound when this object hits Floor, Platform, Platform2 or Item, choosing the
 * clip by vertical impact speed. It sounds only in the listed sound sections, or in any section
 * when the list is empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CollisionSound : MonoBehaviour
{
    public List<int> sections;
    public string defaultAudioId;
    public List<StageItem> stageList;

    [Serializable]
    public class StageItem
    {
        public float speed;
        public string audioID;
    }

    void OnCollisionEnter(Collision other)
    {
        if(!CheckSoundSection())
        {
            return;
        }

        if(other.gameObject.layer == LayerMask.NameToLayer("Floor")
            || other.gameObject.layer == LayerMask.NameToLayer("Platform") 
            || other.gameObject.layer == LayerMask.NameToLayer("Platform2")
            || other.gameObject.layer == LayerMask.NameToLayer("Item")
            )
        {
            string audioId = GetAudioId(Mathf.Abs(other.relativeVelocity.y));
            AudioController.Play(audioId, transform.position);
        }
    }

    /// <summary>
    /// Returns the first stage whose speed is above the impact speed, so stages must be listed in
    /// ascending order. For example, with stages 2 and 5 a speed of 3 picks the second, while
    /// speeds of 5 or more get defaultAudioId.
    /// </summary>
    private string GetAudioId(float speed)
    {
        for(int i=0;i<stageList.Count;i++)
        {
            if(stageList[i].speed > speed)
            {
                return stageList[i].audioID;
            }
        }

        return defaultAudioId;
    }
 
    public bool CheckSoundSection()
    {
        if(sections.Count == 0 || sections.Contains(SceneController.Get().soundSection))
        {
            return true;
        }

        return false;
    }
}
