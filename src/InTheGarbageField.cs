/*
 * Trigger volume that records whether characters 1 and 2 are inside. When character 1 enters while
 * not on a head, it is switched to slow walk and idle clips and speeds, and a dialogue line and
 * sound play; leaving restores running. Any counted enter or exit also changes character 1's
 * follow range. Update locks jumping for the current character while it is inside.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class InTheGarbageField : MonoBehaviour
{
    /// <summary>
    /// Inside flags keyed by globalID. Update reads them with the indexer, so the current
    /// character's ID must be 1 or 2 (seeded in Awake) or one that has entered since.
    /// </summary>
    Dictionary<int, bool> m_InTheField;

    void Awake()
    {
        m_InTheField = new Dictionary<int, bool>();
        m_InTheField.Add(1, false);
        m_InTheField.Add(2, false);
    }

    void OnTriggerEnter(Collider other)
    {
        var character = other.GetComponentInParent<Character>();
        // Only the child collider named Collider counts, so other colliders on a character don't
        // toggle the state.
        if (character != null && other.name == "Collider")
        {
            m_InTheField[character.ani.globalID] = true;
            // The slowdown is skipped while character 1 is on a head, but exit restores the run
            // settings without that check.
            if (character.ani.globalID == 1 && (character as ABI_Character04).isOnHead == false)
            {
                character.walkState = "ABI_walk_superslow01";
                character.walkSpeed = 0.25f;
                character.follow.walkSpeed = 0.25f;
                character.idleState[0] = "ABI_stay_superslow";
                character.idleState[1] = "ABI_stay_superslow2";
                character.idleState[2] = "ABI_stay_superslow3";
                character.idleState[3] = "ABI_stay_superslow";
                if (character.aniStateListener.curState == "ABI_stay_scared")
                {
                    character.aniStateListener.ChangeToState("ABI_stay_superslow", 0, false);
                }

                DialogueMgr.Get().AddDialogue
                    (1, 40163, false, 0, 0, string.Empty, true, DialogueMgr.LocationType.None, false);

                AudioController.Play("ABI_talk", SceneController.Get().GetCharacterByID(1).transform.position, null);
            }
            // Any counted character entering, including character 2, narrows character 1's follow
            // range to 2–4. Any exit sets it to 1000.
            var follow = SceneController.Get().GetCharacterByID(1).follow;
            follow.followDistanceMin = 2;
            follow.followDistanceMax = 4;
            follow.SetFollowDistance();
        }
    }

    void OnTriggerExit(Collider other)
    {
        var character = other.GetComponentInParent<Character>();
        if (character != null && other.name == "Collider")
        {
            m_InTheField[character.ani.globalID] = false;
            if (character.ani.globalID == 1)
            {
                character.walkState = "ABI_run";
                character.walkSpeed = 2.5f;
                character.follow.walkSpeed = 2.5f;
                character.idleState[0] = "ABI_stay_scared";
                character.idleState[1] = "ABI_stay2";
                character.idleState[2] = "ABI_stay3";
                character.idleState[3] = "ABI_stay4";
                if (character.aniStateListener.curState == "ABI_stay_superslow")
                {
                    character.aniStateListener.ChangeToState("ABI_stay_scared", 0, false);
                }
            }
            var follow = SceneController.Get().GetCharacterByID(1).follow;
            follow.followDistanceMin = 1000f;
            follow.followDistanceMax = 1000f;
            follow.SetFollowDistance();
        }
    }

    void Update()
    {
        if (InputController.Get() && SceneController.Get().curCharacter)
        {
            // Recomputed every frame, so switching the current character changes the jump lock at
            // once.
            InputController.Get().lockJump = m_InTheField[SceneController.Get().curCharacter.ani.globalID];
        }
    }
}
