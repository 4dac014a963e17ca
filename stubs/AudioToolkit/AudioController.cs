// Stand-in for ClockStone's Audio Toolkit (AudioController): no sound is made; it records each audio id played
// (Engine.audioPlayed) and keeps what is playing: music and ambience until stopped or replaced, any other sound for
// AudioController.defaultLength seconds.
using System.Collections.Generic;
using UnityEngine;

public class AudioObject
{
    public string audioID;
    public string name { get { return audioID; } }
    public Vector3 position;
    public Transform parent;
    internal float endTime;
}

public static class AudioController
{
    public static float defaultLength = 1f;
    static readonly List<AudioObject> s_Playing = new List<AudioObject>();
    static AudioObject s_Music;
    static AudioObject s_Ambience;

    static AudioController() { Engine.ResetHooks += Reset; }

    static void Reset()
    {
        s_Playing.Clear();
        s_Music = null;
        s_Ambience = null;
    }

    static AudioObject Start(string audioID, Vector3 position, Transform parent, bool loop)
    {
        AudioObject ao = new AudioObject
        {
            audioID = audioID,
            position = position,
            parent = parent,
            endTime = loop ? float.MaxValue : Time.time + defaultLength
        };
        s_Playing.Add(ao);
        Engine.audioPlayed.Add(audioID);
        return ao;
    }

    public static AudioObject Play(string audioID) { return Start(audioID, Vector3.zero, null, false); }
    /// <summary>
    /// The volume is ignored in this stub; Audio Toolkit plays the sound at that volume.
    /// </summary>
    public static AudioObject Play(string audioID, float volume) { return Start(audioID, Vector3.zero, null, false); }
    public static AudioObject Play(string audioID, Transform parentObj) { return Start(audioID, parentObj.position, parentObj, false); }
    public static AudioObject Play(string audioID, Transform parentObj, float volume) { return Start(audioID, parentObj.position, parentObj, false); }
    public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj = null) { return Start(audioID, worldPosition, parentObj, false); }
    public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj, float volume) { return Start(audioID, worldPosition, parentObj, false); }

    public static AudioObject PlayMusic(string audioID, float volume = 1f, float delay = 0f, float startTime = 0f)
    {
        // delay and startTime are dropped here; Audio Toolkit starts the music after delay seconds
        // and from startTime into the clip.
        return PlayMusic(audioID, Vector3.zero, null, volume);
    }

    public static AudioObject PlayMusic(string audioID, Transform parentObj, float volume = 1f) { return PlayMusic(audioID, parentObj.position, parentObj, volume); }
    public static AudioObject PlayMusic(string audioID, Vector3 worldPosition, Transform parentObj = null, float volume = 1f)
    {
        if (s_Music != null) s_Playing.Remove(s_Music);
        s_Music = Start(audioID, worldPosition, parentObj, true);
        return s_Music;
    }

    public static AudioObject PlayAmbienceSound(string audioID, float volume = 1f, float delay = 0f, float startTime = 0f)
    {
        return PlayAmbienceSound(audioID, Vector3.zero, null, volume);
    }
    public static AudioObject PlayAmbienceSound(string audioID, Transform parentObj, float volume = 1f) { return PlayAmbienceSound(audioID, parentObj.position, parentObj, volume); }
    public static AudioObject PlayAmbienceSound(string audioID, Vector3 worldPosition, Transform parentObj = null, float volume = 1f)
    {
        if (s_Ambience != null) s_Playing.Remove(s_Ambience);
        s_Ambience = Start(audioID, worldPosition, parentObj, true);
        return s_Ambience;
    }

    public static AudioObject GetCurrentAmbienceSound() { return s_Ambience != null && s_Playing.Contains(s_Ambience) ? s_Ambience : null; }

    public static bool StopAmbienceSound()
    {
        bool was = GetCurrentAmbienceSound() != null;
        s_Playing.Remove(s_Ambience);
        s_Ambience = null;
        return was;
    }

    public static bool IsPlaying(string audioID)
    {
        s_Playing.RemoveAll(a => a.endTime <= Time.time);
        return s_Playing.Exists(a => a.audioID == audioID);
    }

    public static bool Stop(string audioID) { return Stop(audioID, 0f); }
    public static bool Stop(string audioID, float fadeOutLength)
    {
        // fadeOutLength is ignored and the sound stops at once; Audio Toolkit fades it out over
        // that many seconds.
        return s_Playing.RemoveAll(a => a.audioID == audioID) > 0;
    }

    public static void StopAll() { StopAll(0f); }
    public static void StopAll(float fadeOutLength)
    {
        s_Playing.Clear();
        s_Music = null;
        s_Ambience = null;
    }
}
