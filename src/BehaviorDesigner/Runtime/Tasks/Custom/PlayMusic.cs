/*
 * Starts music and ambience by name when they are set, then plays each listed sound, all through
 * AudioController within one tick. The task succeeds without waiting for any of them.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Custom
{
    [TaskCategory("Custom")]
    [TaskDescription("Play Music By Name")]
    public class PlayMusic : Action
    {
        /// <summary>
        /// A null or empty music or ambient name skips that call.
        /// </summary>
        public string music;
        public string ambient;
        /// <summary>
        /// objectID 0 means the stored position is used; any other objectID selects the skeleton
        /// animation whose transform supplies the location.
        /// </summary>
        public struct SoundData
        {
            public string soundName;
            public Vector3 position;
            public int objectID;
            public bool useObjectPos;
        }
        public System.Collections.Generic.List<SoundData> soundList;

        public override TaskStatus OnUpdate()
        {
            if (!string.IsNullOrEmpty(music))
            {
                AudioController.PlayMusic(music, 1.0f, 0.0f, 0.0f);
            }
            if (!string.IsNullOrEmpty(ambient))
            {
                AudioController.PlayAmbienceSound(ambient, 1.0f, 0.0f, 0.0f);
            }

            for (int i = 0, count = soundList.Count; i < count; ++i)
            {
                // A nonzero objectID uses that skeleton animation: with useObjectPos, a copy of
                // its current position is passed, while otherwise its transform itself is passed.
                if (soundList[i].objectID != 0)
                {
                    if (soundList[i].useObjectPos)
                    {
                        AudioController.Play(soundList[i].soundName, SceneController.Get().GetSkeletonAnimationByID(soundList[i].objectID).transform.position);
                    }
                    else
                    {
                        AudioController.Play(soundList[i].soundName, SceneController.Get().GetSkeletonAnimationByID(soundList[i].objectID).transform);
                    }
                }
                else
                {
                    // With objectID 0, the sound plays at the stored position.
                    AudioController.Play(soundList[i].soundName, soundList[i].position);
                }
            }

            return TaskStatus.Success;
        }
    }
}
