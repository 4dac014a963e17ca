/*
 * Queues one dialogue or subtitle with DialogueMgr on the first tick and keeps the generated ID.
 * It then waits until DialogueMgr reports that ID complete, unless dontNeedWait is set. Subtitles
 * use only the object and dialogue IDs. A dialogue is anchored either at a fixed view position or
 * at the object, with bone, location type and flip options.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Play Dialogue By dialogueID")]

    public class PlayDialogue : Action
    {
        public struct Data
        {
            /// <summary>
            /// A SharedInt, whose Value is read at the moment the dialogue is queued.
            /// </summary>
            public SharedInt objectID;
            public int dialogueID;
            public int fromDialogueID;
            public float changeTime;
            public bool needClick;
            public bool dontNeedWait;
            public bool subtitle;
            public string boneName;
            public bool useViewPos;
             public Vector3 viewPos;

            public bool canSimu;
            public DialogueMgr.LocationType locType;
            public bool checkFlip;
        }
        public Data dialogue;

        /// <summary>
        /// Cleared on Success, so a rerun of the task queues a new dialogue.
        /// </summary>
        bool m_Execute;

        /// <summary>
        /// Stays -1 until the first dialogue is queued, then holds the ID returned by the most
        /// recent call.
        /// </summary>
        int genID = -1;

        public override void OnAwake()
        {
            m_Execute = false;
        }

        public override TaskStatus OnUpdate()
        {
            if (!m_Execute)
            {
                // subtitle takes precedence over useViewPos.
                if (dialogue.subtitle)
                {
                    genID = DialogueMgr.Get().AddSubtitle(dialogue.objectID.Value, dialogue.dialogueID);
                }
                else
                {
                    if (dialogue.useViewPos)
                    {
                        // With useViewPos, objectID, boneName, locType and checkFlip are not
                        // passed.
                        genID = DialogueMgr.Get().AddDialogue(dialogue.viewPos, dialogue.dialogueID, dialogue.needClick, dialogue.fromDialogueID, dialogue.changeTime, dialogue.canSimu);
                    }
                    else
                    {
                        genID = DialogueMgr.Get().AddDialogue(dialogue.objectID.Value, dialogue.dialogueID, dialogue.needClick, dialogue.fromDialogueID, dialogue.changeTime, dialogue.boneName, dialogue.canSimu, dialogue.locType, dialogue.checkFlip);
                    }
                }
                m_Execute = true;
            }

            // dontNeedWait short-circuits the condition, so the completion check is skipped
            // entirely.
            if (dialogue.dontNeedWait || DialogueMgr.Get().DialogueCompleteByGenID(genID))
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
