/*
 * Moves the character whose ID is objectID one rung up or down a ladder as a Behavior Designer
 * action, playing a Spine climb clip. On the first tick of a run, for character 1 only, it picks
 * the ladder list and starting rung from whichever of triggers 20 to 26 has object 1 connected. It
 * then steps curFloor on the ABI_AnimationStateListener02, starts a clip and calls
 * ClimbLadder(true). Jump with downward input swaps in the climbDown_3 slide, and the task stays
 * Running until SceneController reports m_CurState finished.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Climb Ladder")]

    public class ClimbLadder2 : Action
    {
        /// <summary>
        /// Only Up and Down have cases in the switch; with JumpDown no rung changes and m_CurState
        /// keeps the clip name from the previous run.
        /// </summary>
        public enum Type
        {
            Up,
            Down,
            JumpDown,
        }

        /// <summary>
        /// Setup gate: set after the first-tick block runs and cleared when the task returns
        /// Success, so each run does the setup once.
        /// </summary>
        bool m_Execute;
        string m_CurState;

        /// <summary>
        /// Only ID 1 gets the ladder and clip logic; any ID still receives ClimbLadder(true).
        /// </summary>
        public int objectID;

        /// <summary>
        /// climbUp_1 and climbUp_2 alternate between steps; climbUp_3 is played only on the last
        /// rung when canLeaveLadder is true.
        /// </summary>
        [SpineAnimation]
        public string climbUp_1;
        [SpineAnimation]
        public string climbUp_2;
        [SpineAnimation]
        public string climbUp_3;

        /// <summary>
        /// climbDown_1 and climbDown_2 alternate between steps; climbDown_3 is the slide started by
        /// jump with downward input.
        /// </summary>
        [SpineAnimation]
        public string climbDown_1;
        [SpineAnimation]
        public string climbDown_2;
        [SpineAnimation]
        public string climbDown_3;

        public Type climbType;

        public override void OnAwake()
        {
            m_Execute = false;
        }

        /// <summary>
        /// Order matters: setup, then the jump-down check, then the completion check, so a slide
        /// started this tick becomes the clip being waited on.
        /// </summary>
        public override TaskStatus OnUpdate()
        {
            if (!m_Execute)
            {
                Character ch = SceneController.Get().GetCharacterByID(objectID);

                if (objectID == 1)
                {
                    ABI_AnimationStateListener02 ABIAniListener = ch.aniStateListener as ABI_AnimationStateListener02;

                    // Else-if chain: the first of triggers 20 to 26 with object 1 connected wins;
                    // with none, the listener keeps the ladder and rung it already had.
                    if (SceneController.Get().GetTriggerByID(20) && SceneController.Get().GetTriggerByID(20).GetConnetObjectByID(1))
                    {
                        // Trigger 20 starts at rung 0 of ladderDic[0]; trigger 21 uses the same
                        // ladder but starts at its last rung, floorCount - 1.
                        ABIAniListener.m_ClimbPointArray = ABIAniListener.ladderDic[0];
                        ABIAniListener.floorCount = ABIAniListener.m_ClimbPointArray.Count;
                        ABIAniListener.curFloor = 0;
                    }
                    else if (SceneController.Get().GetTriggerByID(21) && SceneController.Get().GetTriggerByID(21).GetConnetObjectByID(1))
                    {
                        ABIAniListener.m_ClimbPointArray = ABIAniListener.ladderDic[0];
                        ABIAniListener.floorCount = ABIAniListener.m_ClimbPointArray.Count;
                        ABIAniListener.curFloor = ABIAniListener.floorCount - 1;
                    }
                    else if (SceneController.Get().GetTriggerByID(22) && SceneController.Get().GetTriggerByID(22).GetConnetObjectByID(1))
                    {
                        ABIAniListener.m_ClimbPointArray = ABIAniListener.ladderDic[1];
                        ABIAniListener.floorCount = ABIAniListener.m_ClimbPointArray.Count;
                        ABIAniListener.curFloor = 0;
                    }
                    else if (SceneController.Get().GetTriggerByID(23) && SceneController.Get().GetTriggerByID(23).GetConnetObjectByID(1))
                    {
                        ABIAniListener.m_ClimbPointArray = ABIAniListener.ladderDic[1];
                        ABIAniListener.floorCount = ABIAniListener.m_ClimbPointArray.Count;
                        ABIAniListener.curFloor = ABIAniListener.floorCount - 1;
                    }
                    else if (SceneController.Get().GetTriggerByID(24) && SceneController.Get().GetTriggerByID(24).GetConnetObjectByID(1))
                    {
                        ABIAniListener.m_ClimbPointArray = ABIAniListener.ladderDic[2];
                        ABIAniListener.floorCount = ABIAniListener.m_ClimbPointArray.Count;
                        ABIAniListener.curFloor = 0;
                        // Triggers 24 to 26 also set canLeaveLadder, false for ladderDic[2] and
                        // true for ladderDic[3]; triggers 20 to 23 leave it unchanged.
                        ABIAniListener.canLeaveLadder = false;
                    }
                    else if (SceneController.Get().GetTriggerByID(25) && SceneController.Get().GetTriggerByID(25).GetConnetObjectByID(1))
                    {
                        ABIAniListener.m_ClimbPointArray = ABIAniListener.ladderDic[3];
                        ABIAniListener.floorCount = ABIAniListener.m_ClimbPointArray.Count;
                        ABIAniListener.curFloor = 0;
                        ABIAniListener.canLeaveLadder = true;
                    }
                    else if (SceneController.Get().GetTriggerByID(26) && SceneController.Get().GetTriggerByID(26).GetConnetObjectByID(1))
                    {
                        ABIAniListener.m_ClimbPointArray = ABIAniListener.ladderDic[3];
                        ABIAniListener.floorCount = ABIAniListener.m_ClimbPointArray.Count;
                        ABIAniListener.curFloor = ABIAniListener.floorCount - 1;
                        ABIAniListener.canLeaveLadder = true;
                    }

                    switch (climbType)
                    {
                        case Type.Up:
                            // Example with floorCount 5: curFloor 2 becomes 3, a middle rung, so
                            // an alternating clip plays; reaching 4 takes the last-rung branch;
                            // reaching 5 with canLeaveLadder false is stepped back to 4 and the
                            // task ends.
                            ABIAniListener.curFloor++;
                            // This Success returns before ChangeToState, ClimbLadder(true) and
                            // setting m_Execute, so no clip is started and the next run repeats
                            // the setup.
                            if (ABIAniListener.curFloor == ABIAniListener.floorCount && !ABIAniListener.canLeaveLadder)
                            {
                                ABIAniListener.curFloor--;
                                return TaskStatus.Success;
                            }
                            else if (ABIAniListener.curFloor != ABIAniListener.floorCount - 1)
                            {
                                // Resets the skeleton's horizontal flip, then picks climbUp_2 if
                                // the listener is still on climbUp_1, else climbUp_1, so
                                // consecutive steps alternate.
                                ch.ani.Skeleton.FlipX = false;

                                if (ABIAniListener.curState != climbUp_1)
                                {
                                    m_CurState = climbUp_1;
                                }
                                else
                                {
                                    m_CurState = climbUp_2;
                                }
                            }
                            else
                            {
                                // On the last rung, climbUp_3 when the ladder can be left,
                                // otherwise the same alternation as the middle rungs.
                                if (ABIAniListener.canLeaveLadder)
                                {
                                    m_CurState = climbUp_3;
                                }
                                else if (ABIAniListener.curState != climbUp_1)
                                {
                                    m_CurState = climbUp_1;
                                }
                                else
                                {
                                    m_CurState = climbUp_2;
                                }

                                // With y at 0, the y < 0 jump-down check later in this same tick
                                // cannot fire.
                                InputController.Get().y = 0;

                                /* For IOS */
                                Dictionary<int, InteractiveFieldTest> allFieldDic = SceneController.Get().GetInteractiveFieldDic();
                                // Marks each interactive field's hint complete, then
                                // InteractiveEachOtherField's and the jump controllers' of
                                // characters 1 and 2 where they exist.
                                foreach (InteractiveFieldTest field in allFieldDic.Values)
                                {
                                    field.CompleteHint();
                                }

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
                            }
                            break;
                        case Type.Down:
                            // Down lowers curFloor by one and alternates climbDown_1 and
                            // climbDown_2 by the listener's current state, like the up clips.
                            ABIAniListener.curFloor--;
                            if (ABIAniListener.curState != climbDown_1)
                            {
                                m_CurState = climbDown_1;
                            }
                            else
                            {
                                m_CurState = climbDown_2;
                            }
                            break;
                    }

                    ABIAniListener.ChangeToState(m_CurState, 0, false);
                }

                ch.ClimbLadder(true);

                m_Execute = true;
            }

            // Checked on every tick while running, so ChangeToState(climbDown_3) is issued again
            // on each tick that jump is set with negative y.
            if (InputController.Get().jump && InputController.Get().y<0)
            {
                Character ch = SceneController.Get().GetCharacterByID(objectID);

                if (objectID == 1)
                {
                    ABI_AnimationStateListener02 ABIAniListener = ch.aniStateListener as ABI_AnimationStateListener02;

                    m_CurState = climbDown_3;
                    ABIAniListener.ChangeToState(m_CurState, 0, true);

                    ABIAniListener.m_ClimbDownSlide = true;
                    ABIAniListener.m_ClimbDown = false;
                }
            }

            // Success only once CompleteAnimation reports m_CurState done for this character;
            // clearing m_Execute lets the next run redo the setup.
            if (SceneController.Get().CompleteAnimation(objectID, m_CurState))
            {
                m_Execute = false;
                return TaskStatus.Success;
            }

            return TaskStatus.Running;
        }
    }
}
