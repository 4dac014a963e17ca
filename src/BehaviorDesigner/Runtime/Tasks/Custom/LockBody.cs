/*
 * Sets lockBody on each listed character by objectID, in list order, and succeeds in the same
 * tick; for a repeated objectID the last entry's value is kept.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("split skeletonAnimation to two part")]

    public class LockBody : Action
    {
        public struct Data
        {
            public int objectID;
            public bool lockBody;
        }

        /// <summary>
        /// Each entry names one character and its lockBody value; an empty list changes nothing.
        /// </summary>
        public System.Collections.Generic.List<Data> dataList;

        public override TaskStatus OnUpdate()
        {
            for (int i = 0, count = dataList.Count; i < count; ++i)
            {
                SceneController.Get().GetCharacterByID(dataList[i].objectID).lockBody = dataList[i].lockBody;
            }
            return TaskStatus.Success;
        }
    }
}
