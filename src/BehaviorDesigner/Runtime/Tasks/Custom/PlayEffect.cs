/*
 * Adds one effect through EffectMgr for each entry, at that entry's position and in list order,
 * and succeeds in the same tick without waiting for any effect.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Play Music By Name")]
    public class PlayEffect : Action
    {
        public struct EffectData
        {
            public int effectID;
            public Vector3 position;
        }

        /// <summary>
        /// Positions are used exactly as stored; an empty list adds nothing and still returns
        /// Success.
        /// </summary>
        public System.Collections.Generic.List<EffectData> effectList;

        public override TaskStatus OnUpdate()
        {
            for (int i = 0, count = effectList.Count; i < count; ++i)
            {
                EffectMgr.Get().AddEffect(effectList[i].effectID, effectList[i].position);
            }

            return TaskStatus.Success;
        }
    }
}
