/*
 * Plays audio when the Spine animation on the same object starts, ends, completes or fires a named
 * event. Start subscribes four handlers to the animation state and OnDestroy removes them. Each
 * handler reduces its Spine event to an event type plus a name and passes both to
 * ProcessAudioByType. That method checks the global sound section and then plays every configured
 * item whose type and name match. Playback goes to AudioController, with the call chosen by the
 * item's sound type and placement.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayAudioBySkeleton : MonoBehaviour
{

    [System.Serializable]
    public enum TriggerSkeletonEvent
    {
        START,
        COMPLETE,
        END,
        EVENT,
    }
    /// <summary>
    /// One inspector row: when an event of eventType with the given name occurs, audioID is played
    /// with this sound type, placement and volume.
    /// </summary>
    [System.Serializable]
    public class TriggerAudioItem
    {
        public TriggerSkeletonEvent eventType;
        /// <summary>
        /// Compared to the animation name for START, END and COMPLETE, and to the Spine event's
        /// data name for EVENT.
        /// </summary>
        public string animation;

        public string audioID;

        public PlayAudio.SoundType soundType;
        public PlayAudio.PlayPosition position;
        public float volume = 1;
    }
    private SkeletonAnimation m_Animation;
    /// <summary>
    /// Sound section numbers in which this object may play audio; an empty list allows every
    /// section.
    /// </summary>
    public List<int> sections;
    public List<TriggerAudioItem> itemList;
    protected void Start()
    {
        m_Animation = GetComponent<SkeletonAnimation>();
        // Requires a SkeletonAnimation on the same GameObject whose state already exists when
        // Start runs.
        m_Animation.state.Start += HandleStart;
        m_Animation.state.End += HandleEnd;
        m_Animation.state.Complete += HandleComplete;
        m_Animation.state.Event += HandleEvent;
    }
    private void OnDestroy()
    {
        // Skips unsubscribing when the SkeletonAnimation component has already been destroyed.
        if (m_Animation)
        {
            m_Animation.state.Start -= HandleStart;
            m_Animation.state.End -= HandleEnd;
            m_Animation.state.Complete -= HandleComplete;
            m_Animation.state.Event -= HandleEvent;

        }
    }
    private void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
        ProcessAudioByType(TriggerSkeletonEvent.END, state.GetCurrent(trackIndex).animation.Name);
    }
    private void HandleStart(Spine.AnimationState state, int trackIndex)
    {
        ProcessAudioByType(TriggerSkeletonEvent.START, state.GetCurrent(trackIndex).animation.Name);
    }
    private void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        ProcessAudioByType(TriggerSkeletonEvent.COMPLETE, state.GetCurrent(trackIndex).animation.Name);
    }
    private void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Uses the event's own name rather than the track's animation, so EVENT items match Spine
        // event names.
        ProcessAudioByType(TriggerSkeletonEvent.EVENT, e.Data.name);
    }
    private void ProcessAudioByType(TriggerSkeletonEvent type, string ani)
    {
        if (!CheckSoundSection())
        {
            return;
        }
        // Items are not exclusive: every row matching both type and name plays, in list order. For
        // example, two COMPLETE rows for "jump" play two sounds.
        for (int i = 0; i < itemList.Count; i++)
        {
            TriggerAudioItem item = itemList[i];
            if (type == item.eventType)
            {
                if (ani == item.animation)
                {
                    OnEventTriggered(item);
                }
            }
        }
    }
    private void OnEventTriggered(TriggerAudioItem item)
    {

        // Sound types other than these three are ignored.
        switch (item.soundType)
        {
            case PlayAudio.SoundType.SFX:
                _Play(item);
                break;
            case PlayAudio.SoundType.Music:
                _PlayMusic(item);
                break;
            case PlayAudio.SoundType.AmbienceSound:
                _PlayAmbienceSound(item);
                break;
        }
    }
    private void _Play(TriggerAudioItem item)
    {
        switch (item.position)
        {
            case PlayAudio.PlayPosition.Global:
                AudioController.Play(item.audioID, item.volume);
                break;

            // ChildObject attaches the sound to this transform, so it follows the object as it
            // moves.
            case PlayAudio.PlayPosition.ChildObject:
                AudioController.Play(item.audioID, transform, item.volume);
                break;

            // ObjectPosition plays at the object's world position taken at trigger time; later
            // movement does not carry the sound.
            case PlayAudio.PlayPosition.ObjectPosition:
                AudioController.Play(item.audioID, transform.position, null, item.volume);
                break;
        }

    }

    private void _PlayMusic(TriggerAudioItem item)
    {
        switch (item.position)
        {
            case PlayAudio.PlayPosition.Global:
                AudioController.PlayMusic(item.audioID, item.volume);
                break;

            case PlayAudio.PlayPosition.ChildObject:
                AudioController.PlayMusic(item.audioID, transform, item.volume);
                break;

            case PlayAudio.PlayPosition.ObjectPosition:
                AudioController.PlayMusic(item.audioID, transform.position, null, item.volume);
                break;
        }
    }

    private void _PlayAmbienceSound(TriggerAudioItem item)
    {
        switch (item.position)
        {
            case PlayAudio.PlayPosition.Global:
                AudioController.PlayAmbienceSound(item.audioID, item.volume);
                break;

            case PlayAudio.PlayPosition.ChildObject:
                AudioController.PlayAmbienceSound(item.audioID, transform, item.volume);
                break;

            case PlayAudio.PlayPosition.ObjectPosition:
                AudioController.PlayAmbienceSound(item.audioID, transform.position, null, item.volume);
                break;
        }
    }
	public bool CheckSoundSection()
    {
        // Example: with sections {1, 2}, a soundSection of 2 allows playback and 3 blocks it; with
        // no sections, playback is always allowed.
        if(sections.Count == 0||sections.Contains(SceneController.Get().soundSection))
        {
            return true;
        }
        return false;
    }
}
