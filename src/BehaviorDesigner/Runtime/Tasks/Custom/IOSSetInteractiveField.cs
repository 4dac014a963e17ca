/*
 * Applies a list of open or closed settings to interactive fields, one SceneController call per
 * entry in list order, and succeeds in the same tick.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Set Interactive Field on IOS")]

    public class IOSSetInteractiveField : Action
    {
        public struct Data
        {
            public int id;
            public bool open;
        }

        /// <summary>
        /// A later entry with the same id overrides an earlier one, since calls run in order; an
        /// empty list does nothing and still returns Success.
        /// </summary>
        public System.Collections.Generic.List<Data> fieldList;

        public override TaskStatus OnUpdate()
        {
            for (int i = 0, count = fieldList.Count; i < count; ++i)
            {
                SceneController.Get().SetInteractiveFieldByID(fieldList[i].id, fieldList[i].open);
            }

            return TaskStatus.Success;
        }
    }
}
