/*
 * Plays a collision sound when this object hits a floor or platform layer. The sound only plays
 * when the scene's current sound section is one this object is listed for, and CheckSoundSection
 * is tested before any layer check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FloorCollider : MonoBehaviour
{
    public string audioSound;
    public List<int> sections;

    /// <summary>
    /// 使用碰撞，输出碰撞声
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if (!CheckSoundSection())
        {
            return;
        }

        if (other.gameObject.layer == LayerMask.NameToLayer("Floor") ||
            other.gameObject.layer == LayerMask.NameToLayer("Platform") ||
            other.gameObject.layer == LayerMask.NameToLayer("Platform2") ||
            other.gameObject.layer == LayerMask.NameToLayer("Platform4"))
        {
            AudioController.Play(audioSound, transform.position);
        }
    }

    public bool CheckSoundSection()
    {
        // An empty list means no restriction, so the sound plays in every section. Otherwise, for
        // example, sections {2, 5} allows the sound only while soundSection is 2 or 5.
        if (sections.Count == 0 || sections.Contains(SceneController.Get().soundSection))
        {
            return true;
        }

        return false;
    }
}
