/*
 * Applies canControl values to the characters listed by objectID. With exactly one entry, that
 * character also becomes SceneController's current character. With several entries, any listed
 * character other than the current one is forced back to canControl false. An entry whose ID
 * yields no Character but equals Jamie1_0 drives the JamieFollowController state instead.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Lock Control By objectID")]

    public class LockControl : Action
    {
        public struct Data
        {
            public int objectID;
            public bool canControl;
        }

        public System.Collections.Generic.List<Data> controlList;

        public override TaskStatus OnUpdate()
        {
            for (int i = 0, count = controlList.Count; i < count; ++i)
            {
                Character character = SceneController.Get().GetCharacterByID(controlList[i].objectID);
                if (character != null)
                {
                    character.canControl = controlList[i].canControl;
                    // count is the size of the list, not the index, so a single-entry list makes
                    // the character current even when canControl is false.
                    if (count == 1)
                    {
                        SceneController.Get().curCharacter = character;
                    }
                    else if (SceneController.Get().curCharacter != character && character.canControl)
                    {
                        // For example, entries for ABI and DD both set to true while ABI is
                        // current leave ABI controllable and set DD back to false.
                        character.canControl = false;
                    }
                }
                else
                {
                    // This is reached only when GetCharacterByID returned null; for Jamie1_0,
                    // control is then expressed through its follow controller.
                    if (controlList[i].objectID == (int)CharacterID.Jamie1_0)
                    {
                        JamieFollowController curJamie = SceneController.Get().GetSkeletonAnimationByID((int)CharacterID.Jamie1_0).GetComponent<JamieFollowController>();
                        if (controlList[i].canControl)
                        {
                            // Giving control while onDDHead puts the controller in IdleOnHead,
                            // plays jamie_sit and turns following off; otherwise it goes to Idle
                            // with following on.
                            if (curJamie.onDDHead)
                            {
                                curJamie.m_CurState = JamieFollowController.State.IdleOnHead;
                                SceneController.Get().PlayAnimation((int)CharacterID.Jamie1_0, "jamie_sit", false, true, 1f, 0);
                                curJamie.follow = false;
                            }
                            else
                            {
                                curJamie.m_CurState = JamieFollowController.State.Idle;
                                curJamie.follow = true;
                            }
                        }
                        else
                        {
                            // Taking control away switches the controller to the Animator state
                            // and leaves follow unchanged.
                            curJamie.m_CurState = JamieFollowController.State.Animator;
                        }
                    }
                }
            }
            return TaskStatus.Success;
        }
    }
}
