/*
 * Moves the character with data.objectID to a named target point over data.time, then waits until
 * its CompleteMove returns true. The target is searched for under the character's curInteractive
 * object when one is set, and by name across the scene otherwise. The chosen branch decides which
 * offset and flip values Character.MoveTo receives, and curInteractive is cleared once the move is
 * issued. An ID with no Character instead snaps the matching skeleton animation onto the target.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Move To Position during Time")]
    public class MoveToPosition : Action
    {
        /// <summary>
        /// time is passed to MoveTo and, when above zero, also clears the camera follow target.
        /// offset is added or subtracted by side unless absolutelyOffset is set. moveHorizontal
        /// keeps the character's own y and z.
        /// </summary>
        public struct Data
        {
            public int objectID;
            public string positionName;
            public float time;
            public bool checkMoveFlip;          // 是否检查需要跟随动画一起翻转
            public bool moveFlip;               // 跟随动画 翻转
            public bool resetCameraTargetPoint;
            public bool moveHorizontal;
            public bool absolutelyOffset;
            public Vector3 offset;
            public bool useSpeed;
            public bool dontNeedWait;
            public bool useGravity;
        }
        public Data data;

        /// <summary>
        /// Set once the move has been issued and cleared on each Success from the waiting part; the
        /// skeleton fallback path returns without setting it.
        /// </summary>
        bool m_Execute;

        public override void OnAwake()
        {
            m_Execute = false;
        }

        public override TaskStatus OnUpdate()
        {
            // Looked up on every tick, including the ticks spent waiting on CompleteMove.
            Character character = SceneController.Get().GetCharacterByID(data.objectID);

            if (!m_Execute)
            {
                if (character != null)
                {
                    GameObject targetPoint;
                    if (character.curInteractive != null)
                    {
                        // The lookup is a child path: with curInteractive named Door and
                        // positionName Left, for example, the search is for "Door/Left".
                        targetPoint = GameObject.Find(character.curInteractive.name + "/" + data.positionName);
                    }
                    else
                    {
                        targetPoint = GameObject.Find(data.positionName);
                    }

                    if (targetPoint != null)
                    {
                        var pos = targetPoint.transform.position;
                        if (data.moveHorizontal)
                        {
                            // Only x comes from the target: a target at (5,3,0) with the character
                            // at (1,0,2) gives (5,0,2).
                            pos = new Vector3(pos.x, character.transform.position.y, character.transform.position.z);
                        }

                        // 通过 targetPoint pos.x 判断偏移量
                        if (character.curInteractive != null && data.checkMoveFlip)
                        {
                            // With an interactive object and checkMoveFlip, the flip follows the
                            // interactive object's skeleton: moveFlip true copies its FlipX, while
                            // false passes the inverse.
                            var skin = character.curInteractive.GetComponent<SkeletonAnimation>();
                            bool flip = data.moveFlip ? skin.Skeleton.FlipX : !skin.Skeleton.FlipX;

                            // In every branch, the second position argument is the un-offset pos;
                            // only the first argument carries the offset.
                            if (data.absolutelyOffset)
                            {
                                character.MoveTo(pos + data.offset, pos, data.time, true, flip, data.useSpeed, data.useGravity);
                            }
                            else if (targetPoint.transform.position.x > character.transform.position.x)
                            {
                                character.MoveTo(pos + data.offset, pos, data.time, true, flip, data.useSpeed, data.useGravity);
                            }
                            else
                            {
                                // When the target lies at or left of the character, the offset is
                                // subtracted: pos.x 3 with offset.x 1 aims at x 2.
                                character.MoveTo(pos - data.offset, pos, data.time, true, flip, data.useSpeed, data.useGravity);
                            }
                        }
                        else if (data.absolutelyOffset)
                        {
                            character.MoveTo(pos + data.offset, pos, data.time, data.checkMoveFlip, data.moveFlip, data.useSpeed, data.useGravity);
                        }
                        else if (data.offset == Vector3.zero)
                        {
                            // A zero offset skips the side test and keeps the configured flip
                            // settings.
                            character.MoveTo(pos, pos, data.time, data.checkMoveFlip, data.moveFlip, data.useSpeed, data.useGravity);
                        }
                        else if (targetPoint.transform.position.x > character.transform.position.x)
                        {
                            // When the target lies to the right, the offset is added and flip
                            // checking is forced on with flip false: pos.x 5 with offset.x 1 aims
                            // at x 6.
                            character.MoveTo(pos + data.offset, pos, data.time, true, false, data.useSpeed, data.useGravity);
                        }
                        else
                        {
                            // When the target lies at or left of the character, the offset is
                            // subtracted and flip checking is forced on with flip true.
                            character.MoveTo(pos - data.offset, pos, data.time, true, true, data.useSpeed, data.useGravity);
                        }

                        if (data.resetCameraTargetPoint)
                        {
                            // Puts the camera target transform back at the character's local
                            // origin.
                            character.cameraTargetTrans.localPosition = Vector3.zero;
                        }

                        // A positive time with an existing follow target clears that target; a
                        // time of zero leaves it in place.
                        if (data.time > 0 && character.follow.GetTarget())
                        {
                            character.follow.SetTarget(null);
                        }
                    }

                    // curInteractive is cleared whether or not the target was found, so the next
                    // lookup searches the whole scene unless curInteractive is set again.
                    character.curInteractive = null;
                }
                else
                {
                    GameObject targetPoint = GameObject.Find(data.positionName);

                    // For an ID with no Character, the skeleton animation with that ID is moved
                    // instantly and the task succeeds; if there is none yet, the task stays
                    // Running and retries on the next tick.
                    SkeletonAnimation skin = SceneController.Get().GetSkeletonAnimationByID(data.objectID);
                    if (skin)
                    {
                        skin.transform.position = targetPoint.transform.position;
                        return TaskStatus.Success;
                    }
                    return TaskStatus.Running;
                }

                m_Execute = true;
            }

            // With dontNeedWait, the task succeeds right after issuing the move without polling
            // CompleteMove.
            if (data.dontNeedWait)
            {
                m_Execute = false;
                return TaskStatus.Success;
            }

            if (character.CompleteMove())
            {
                m_Execute = false;
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Running;
            }
        }
    }
}
