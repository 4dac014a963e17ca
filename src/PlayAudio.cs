/*
 * Only declares the sound-category and play-position enums; it has no behaviour.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour
{
    public enum SoundType
    {
        SFX,
        Music,
        AmbienceSound
    }

    public enum PlayPosition
    {
        Global,
        ChildObject,
        ObjectPosition
    }
}
